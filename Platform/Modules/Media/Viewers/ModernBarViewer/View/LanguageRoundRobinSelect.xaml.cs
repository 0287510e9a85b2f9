/*
 * Code-behind for a selector that cycles through its items. Each click on the language bubble
 * moves SelectedIndex to the next item, wrapping to the first after the last.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.Model.Palettes;

namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.View
{
    /// <summary>
    /// Interaction logic for LanguageRoundRobinSelect.xaml
    /// </summary>
    public partial class LanguageRoundRobinSelect : Selector
    {
        public static readonly DependencyProperty PaletteProperty =
            DependencyProperty.Register("Palette", typeof(LanguagePalette), typeof(LanguageRoundRobinSelect), new PropertyMetadata(null));


        public LanguagePalette Palette
        {
            get
            {
                return (LanguagePalette)GetValue(PaletteProperty);
            }
            set
            {
                SetValue(PaletteProperty, value);
            }
        }

        public LanguageRoundRobinSelect()
        {
            InitializeComponent();
        }

        private void SelectNextItem()
        {
            // With no items nothing changes, which also avoids a modulo by zero below.
            if (Items.Count == 0)
                return;

            if (Items.Count == 1)
                SelectedIndex = 0;

            // Example: with 3 items, index 2 wraps to (2+1)%3=0, and no selection (-1) becomes 0.
            // With one item the index stays 0.
            var nextIndex = (SelectedIndex + 1) % Items.Count;
            SelectedIndex = nextIndex;
        }

        private void LanguageBubble_OnClick(object sender, RoutedEventArgs e)
        {
            SelectNextItem();
        }
    }
}
