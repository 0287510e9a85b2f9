/*
 * Light brushes for ordinary keys in the black-and-white theme, and each instance builds its own
 * brush objects.
 */
using System.Windows.Media;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Model.Themes.BlackNWhite
{
    /// <summary>
    /// Represents the individual palette for keys.
    /// </summary>
    internal class BlackNWhiteStandardKeyPalette : IButtonPalette
    {
        public Brush BackgroundNormal { get; } = new SolidColorBrush(Color.FromRgb(250, 250, 250));

        /// <summary>
        /// Vertical gradient from top (0,0) to bottom (0,1) that is solid in the first colour over
        /// the upper half and blends to the second colour at the bottom edge.
        /// </summary>
        public Brush BackgroundPressed { get; } = new LinearGradientBrush(
            new GradientStopCollection(
                new[]
                {
                    new GradientStop(Color.FromRgb(230, 230, 230), 0.5), new GradientStop(Color.FromRgb(200, 200, 200), 1.0)
                }),
                new System.Windows.Point(0, 0),
                new System.Windows.Point(0, 1));

        /// <summary>
        /// Dark disabled background that the special-key palette also inherits unchanged.
        /// </summary>
        public Brush BackgroundDisabled { get; } = new SolidColorBrush(Color.FromRgb(30, 30, 35));

        public Brush ForegroundNormal { get; } = new SolidColorBrush(Color.FromRgb(40, 40, 40));

        public Brush ForegroundPressed { get; } = new SolidColorBrush(Color.FromRgb(30, 30, 30));

        public Brush ForegroundDisabled { get; } = new SolidColorBrush(Color.FromRgb(190, 190, 190));

        public Brush Border { get; } = new SolidColorBrush(Color.FromRgb(25, 15, 15));

        /// <summary>
        /// The special-key palette inherits this shadow too.
        /// </summary>
        public Brush Shadow { get; } = new SolidColorBrush(Color.FromRgb(0, 0, 0));
    }
}
