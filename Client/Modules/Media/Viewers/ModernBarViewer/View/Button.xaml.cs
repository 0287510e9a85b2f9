/*
 * Bar button control that carries a ButtonPalette dependency property for styling and centres its
 * content by default.
 */
namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.View
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using Model.Palettes;

    /// <summary>
    ///     Button.xaml
    /// </summary>
    public partial class Button
    {
        /// <summary>
        /// Defaults to null until a palette is set or bound.
        /// </summary>
        public static readonly DependencyProperty PaletteProperty = DependencyProperty.Register(
            "Palette",
            typeof(ButtonPalette),
            typeof(Button),
            new PropertyMetadata(null));

        public ButtonPalette Palette
        {
            get
            {
                return (ButtonPalette)GetValue(PaletteProperty);
            }
            set
            {
                this.SetValue(PaletteProperty, value);
            }
        }

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="Button" /> class.
        /// </summary>
        public Button()
        {
            // Set before InitializeComponent, so an alignment the markup gives on the root element
            // replaces these centred defaults.
            HorizontalContentAlignment = HorizontalAlignment.Center;
            VerticalContentAlignment = VerticalAlignment.Center;
            InitializeComponent();
        }

        #endregion
    }
}
