/*
 * Derives a complete keyboard theme from one base colour and a contrast factor. The constructor
 * passes both to a standard and a special key palette, and each palette computes every brush once
 * by darkening or lightening the base colour by fixed fractions multiplied by the contrast. Each
 * palette chooses black or white text from the intensity of its own normal background. The
 * parameterless constructor leaves every brush and palette null.
 */
using System.ComponentModel;
using System.Windows.Media;

using Lorvalor.Platform.Modules.IO.Keyboard.Model.KeyAssignmentSets;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Model.Themes.OneColor
{
    /// <summary>
    /// Represents a keyboard theme generated from one color.
    /// </summary>
    [ImmutableObject(true)]
    internal class OneColorKeyboardTheme : IKeyboardTheme
    {
        #region GENERATED PROPERTIES

        public IButtonPalette StandardKey { get; }
        public IButtonPalette SpecialKey { get; }
        public Brush Border { get; }
        public Brush Background { get; }

        #endregion

        public OneColorKeyboardTheme() { }

        /// <summary>
        /// Scaling is linear in contrast: at 1 the border uses Darker(0.1), at 2 it uses
        /// Darker(0.2), and at 0 every derived colour is requested with a factor of 0.
        /// </summary>
        public OneColorKeyboardTheme(Color baseColor, double contrast)
        {
            // The background and every palette's BackgroundDisabled use the base colour itself, so
            // disabled keys match the keyboard background.
            Background = new SolidColorBrush(baseColor);
            // Uses the same factor as a special key's normal background and a standard key's
            // pressed background.
            Border = new SolidColorBrush(baseColor.Darker(0.1 * contrast));

            StandardKey = new OneColorStandardKeyPalette(baseColor, contrast);
            SpecialKey = new OneColorSpecialKeyPalette(baseColor, contrast);
        }
    }

    internal class OneColorSpecialKeyPalette : IButtonPalette
    {
        #region GENERATED PROPERTIES

        public Brush BackgroundNormal { get; }
        public Brush BackgroundPressed { get; }
        public Brush BackgroundDisabled { get; }
        public Brush ForegroundNormal { get; }
        public Brush ForegroundPressed { get; }
        public Brush ForegroundDisabled { get; }
        public Brush Border { get; }
        public Brush Shadow { get; }

        #endregion

        #region FOREGROUND INTENSITY THRESHOLD CONSTANT

        /// <summary>
        /// A background with intensity below 128 gets white text; 128 and above gets black.
        /// </summary>
        private const int COLOR_INTENSITY_FOREGROUND_THRESHOLD = 128;

        #endregion

        public OneColorSpecialKeyPalette(Color baseColor, double contrast)
        {
            Color backgroundNormal = baseColor.Darker(0.1 * contrast);
            // The text colour is chosen from the normal background only and is reused for the
            // pressed and disabled states, although those backgrounds differ.
            Color foreground = backgroundNormal.GetIntensity() < COLOR_INTENSITY_FOREGROUND_THRESHOLD ? Colors.White : Colors.Black;

            BackgroundNormal = new SolidColorBrush(backgroundNormal);
            // At contrast 1, special keys step from Darker(0.1) when normal to Darker(0.25) when
            // pressed.
            BackgroundPressed = new SolidColorBrush(baseColor.Darker(0.25 * contrast));
            BackgroundDisabled = new SolidColorBrush(baseColor);

            ForegroundNormal = new SolidColorBrush(foreground);
            ForegroundPressed = new SolidColorBrush(foreground);
            ForegroundDisabled = new SolidColorBrush(foreground);

            Border = new SolidColorBrush(baseColor.Darker(0.3 * contrast));
            Shadow = new SolidColorBrush(baseColor.Darker(0.6 * contrast));
        }
    }

    internal class OneColorStandardKeyPalette : IButtonPalette
    {
        #region GENERATED PROPERTIES

        public Brush BackgroundNormal { get; }
        public Brush BackgroundPressed { get; }
        public Brush BackgroundDisabled { get; }
        public Brush ForegroundNormal { get; }
        public Brush ForegroundPressed { get; }
        public Brush ForegroundDisabled { get; }
        public Brush Border { get; }
        public Brush Shadow { get; }

        #endregion

        #region FOREGROUND INTENSITY THRESHOLD CONSTANT

        private const int COLOR_INTENSITY_FOREGROUND_THRESHOLD = 128;

        #endregion

        public OneColorStandardKeyPalette(Color baseColor, double contrast)
        {
            // This is the only colour in the file that is lightened rather than darkened: at
            // contrast 1 it is Lighter(0.2), while the pressed state drops to Darker(0.1).
            Color backgroundNormal = baseColor.Lighter(0.2 * contrast);
            Color foreground = backgroundNormal.GetIntensity() < COLOR_INTENSITY_FOREGROUND_THRESHOLD ? Colors.White : Colors.Black;

            BackgroundNormal = new SolidColorBrush(backgroundNormal);
            BackgroundPressed = new SolidColorBrush(baseColor.Darker(0.1 * contrast));
            BackgroundDisabled = new SolidColorBrush(baseColor);

            ForegroundNormal = new SolidColorBrush(foreground);
            ForegroundPressed = new SolidColorBrush(foreground);
            ForegroundDisabled = new SolidColorBrush(foreground);

            // The border and shadow factors match those of special keys, so both palettes share
            // these colours.
            Border = new SolidColorBrush(baseColor.Darker(0.3 * contrast));
            Shadow = new SolidColorBrush(baseColor.Darker(0.6 * contrast));
        }
    }
}
