/*
 * Holds the on-screen keyboard's settings with their defaults. The constructor derives size and
 * position from the primary screen, while theme, contrast, languages and behaviour flags take the
 * constants in the region at the end. Attributes on the properties attach alternative contract
 * names and value converters.
 */
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Shared.Ui.Converters;
using Lorvalor.Platform.Modules.IO.Keyboard.Converters;
using Lorvalor.Platform.Modules.IO.Keyboard.Enums;
using System.Windows.Forms;
using System.Windows.Media;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Model
{
    public class KeyboardSettingsContract
    {
        /// <summary>
        /// Reads the primary screen's bounds on each construction, so the defaults depend on the
        /// screen at that moment. On 1920x1080 this gives Width 633.6, Height 237.6, Left 633.6 and
        /// Top 756, which puts the bottom edge at 993.6.
        /// </summary>
        public KeyboardSettingsContract ()
        {
            Width = Screen.PrimaryScreen.Bounds.Width * DEF_WIDTH_RATIO;
            Height = Screen.PrimaryScreen.Bounds.Height * DEF_HEIGHT_RATIO;

            Left = Screen.PrimaryScreen.Bounds.Width * DEF_LEFT_RATIO;
            Top = Screen.PrimaryScreen.Bounds.Height * DEF_TOP_RATIO;
        }

        internal const double DEF_WIDTH_RATIO = 0.33;   // 33 % width of screen
        internal const double DEF_HEIGHT_RATIO = 0.22;  // 22 % height of screen

        private const double DEF_LEFT_RATIO = 0.33;     // 33 % width of screen
        private const double DEF_TOP_RATIO = 0.7;      // 70 % height of screen

        public double Width { get; set; }

        public double Height { get; set; }

        /// <summary>
        /// Left and Top each carry two contract names, while Width and Height carry none.
        /// </summary>
        [ContractName("Left")]
        [ContractName("posX")]
        public double Left { get; set; }

        [ContractName("Top")]
        [ContractName("posY")]
        public double Top { get; set; }
        
        [ValueConverter(typeof(ColorHexToColorConverter))]
        public Color? ColorOne { get; set; }

        [ContractName("Theme")]
        [ContractName("themeStyle")]
        [ValueConverter(typeof(StringToKeyboardThemeTypeConverter))]
        public KeyboardThemeType Theme { get; set; } = DEF_THEME;

        [ValueConverter(typeof(PercentConverter))]
        [ContractName("ColorContrast")]
        [ContractName("contrast")]
        public double ColorContrast { get; set; } = COLOR_CONTRAST;

        /// <summary>
        /// Two converter types are listed: string to CultureInfo first, then CultureInfo to layout
        /// type.
        /// </summary>
        [ValueConverter(
            typeof(StringToCultureInfoConverter), 
            typeof(CultureInfoToKeyboardLayoutTypeConverter))
        ]
        public KeyboardLayoutType[] Languages { get; set; } = DEF_LANGUAGES;

        public bool AllowDrag { get; set; } = DEF_ALLOW_DRAG;

        public bool ResetAlways { get; set; } = DEF_RESET_ALWAYS;

        public bool ResetOnInactivity { get; set; } = DEF_RESET_ON_INACTIVITY;

        #region INTERNAL DEFAULT VALUES

        internal const double COLOR_CONTRAST = 1;

        internal static readonly KeyboardThemeType DEF_THEME = KeyboardThemeType.Dark;

        /// <summary>
        /// Every contract created without setting Languages shares this one array instance, so
        /// changing its elements changes the default for all of them.
        /// </summary>
        internal static readonly KeyboardLayoutType[] DEF_LANGUAGES = { KeyboardLayoutType.Czech, KeyboardLayoutType.English };

        internal const bool DEF_ALLOW_DRAG = true;

        internal const bool DEF_RESET_ALWAYS = true;

        internal const bool DEF_RESET_ON_INACTIVITY = true;

        #endregion
    }
}
