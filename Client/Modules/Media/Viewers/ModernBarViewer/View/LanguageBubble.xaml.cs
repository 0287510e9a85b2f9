/*
 * Shows the language of a culture as an upper-case two-letter sign in a bubble, recomputing the
 * sign whenever the Culture dependency property changes, and exposes a palette for styling.
 */
namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.View
{
    using System.Globalization;
    using System.Windows;
    using Model.Palettes;

    /// <summary>
    ///     LanguageBubble.xaml
    /// </summary>
    public partial class LanguageBubble
    {
        /// <summary>
        /// Shown as "??" until a culture is assigned; the callback only runs on a change, so the
        /// default null culture never replaces it.
        /// </summary>
        public static readonly DependencyProperty LanguageSignProperty = DependencyProperty.Register(
            "LanguageSign",
            typeof(string),
            typeof(LanguageBubble),
            new PropertyMetadata("??"));

        public static readonly DependencyProperty PaletteProperty = DependencyProperty.Register(
            "Palette",
            typeof(LanguagePalette),
            typeof(LanguageBubble),
            new PropertyMetadata(null));

        /// <summary>
        /// The metadata carries the callback that keeps LanguageSign in step; the default is null.
        /// </summary>
        public static readonly DependencyProperty CultureProperty = DependencyProperty.Register(
            "Culture",
            typeof(CultureInfo),
            typeof(LanguageBubble),
            new FrameworkPropertyMetadata(null, CulturePropertyChangedCallback));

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

        /// <summary>
        /// Derived state; this class writes it only from the culture callback.
        /// </summary>
        public string LanguageSign
        {
            get
            {
                return (string)GetValue(LanguageSignProperty);
            }
            private set
            {
                this.SetValue(LanguageSignProperty, value);
            }
        }

        public CultureInfo Culture
        {
            get
            {
                return (CultureInfo)GetValue(CultureProperty);
            }
            set
            {
                this.SetValue(CultureProperty, value);
            }
        }

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="LanguageBubble" /> class.
        /// </summary>
        public LanguageBubble()
        {
            InitializeComponent();
        }

        #endregion

        private static void CulturePropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // A null culture, as when the binding source becomes null, shows no sign.
            var obj = (LanguageBubble)sender;
            var newCulture = (CultureInfo)args.NewValue;
            // For a culture of de-DE, TwoLetterISOLanguageName is "de" and the sign becomes "DE".
            var newLangSign = newCulture?.TwoLetterISOLanguageName.ToUpper();
            obj.LanguageSign = newLangSign;
        }
    }
}
