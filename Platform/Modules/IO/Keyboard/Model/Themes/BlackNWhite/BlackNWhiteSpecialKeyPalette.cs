/*
 * Darker palette for special keys that hides most standard-palette brushes with its own and
 * inherits BackgroundDisabled and Shadow unchanged.
 */
using System.Windows.Media;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Model.Themes.BlackNWhite
{
    /// <summary>
    /// Represents the individual palette for keys.
    /// </summary>
    internal class BlackNWhiteSpecialKeyPalette : BlackNWhiteStandardKeyPalette, IButtonPalette
    {
        /// <summary>
        /// Because the class names IButtonPalette again, reads through that interface get these
        /// hiding members, while a BlackNWhiteStandardKeyPalette-typed reference still sees the
        /// base values.
        /// </summary>
        public new Brush BackgroundNormal { get; } = new SolidColorBrush(Color.FromRgb(30, 30, 35));

        /// <summary>
        /// Same vertical gradient layout as the base palette, only darker.
        /// </summary>
        public new Brush BackgroundPressed { get; } = new LinearGradientBrush(
            new GradientStopCollection(
                new[]
                {
                    new GradientStop(Color.FromRgb(50, 50, 50), 0.5), new GradientStop(Color.FromRgb(80, 80, 80), 1.0)
                }),
                new System.Windows.Point(0, 0),
                new System.Windows.Point(0, 1));

        public new Brush ForegroundNormal { get; } = new SolidColorBrush(Color.FromRgb(240, 240, 240));

        public new Brush ForegroundPressed { get; } = new SolidColorBrush(Color.FromRgb(240, 240, 240));

        public new Brush ForegroundDisabled { get; } = new SolidColorBrush(Color.FromRgb(60, 60, 60));

        public new Brush Border { get; } = Brushes.Black;
    }
}
