/*
 * Language selector list that advances its selection to the next item, wrapping from the last back
 * to the first, each time a language bubble inside it is clicked.
 */
namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.View
{
    using System.Windows;
    using System.Windows.Controls;
    using Model.Palettes;

    /// <summary>
    ///     LanguageRoundRobinSelect.xaml
    /// </summary>
    public partial class LanguageRoundRobinSelect
    {
        public static readonly DependencyProperty PaletteProperty = DependencyProperty.Register(
            "Palette",
            typeof(LanguagePalette),
            typeof(LanguageRoundRobinSelect),
            new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the palette.
        /// </summary>
        /// <value>
        /// The palette.
        /// </value>
        public LanguagePalette Palette
        {
            get
            {
                return (LanguagePalette)GetValue(PaletteProperty);
            }
            set
            {
                this.SetValue(PaletteProperty, value);
            }
        }

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="LanguageRoundRobinSelect" /> class.
        /// </summary>
        public LanguageRoundRobinSelect()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Wraps with modulo: with three items, index 2 goes to 0; with no selection (-1) the first
        /// item is chosen; an empty list leaves the selection alone.
        /// </summary>
        private void SelectNextItem()
        {
            if (Items.Count == 0)
            {
                return;
            }

            // With one item the modulo step also yields 0, so that item stays selected.
            if (Items.Count == 1)
            {
                SelectedIndex = 0;
            }

            SelectedIndex = (SelectedIndex + 1) % Items.Count;
        }

        private void LanguageBubble_OnClick(object sender, RoutedEventArgs e)
        {
            // Each click moves the selection exactly one step.
            SelectNextItem();
        }
    }
}
