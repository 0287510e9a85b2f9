/*
 * Supplies a fixed colour scheme with the same structure as the other fixed themes: the theme
 * creates a new standard and special key palette on every read and exposes its own border and
 * background. The special palette redeclares only BackgroundNormal, BackgroundPressed and Border,
 * and takes the foregrounds, disabled background and shadow from the standard one.
 */
using System.Windows;
using System.Windows.Media;

using Lorvalor.Platform.Modules.IO.Keyboard.Model.KeyAssignmentSets;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Model.Themes.MonteCarlo
{
    internal class MonteCarloTheme : IKeyboardTheme
    {
        public IButtonPalette StandardKey
        {
            get
            {
                return new MonteCarloStandardKeyPalette();
            }
        }

        public IButtonPalette SpecialKey
        {
            get
            {
                return new MonteCarloSpecialKeyPalette();
            }
        }

        public Brush Border { get; } = new SolidColorBrush
            (Color.FromRgb(60, 40, 30));

        public Brush Background { get; } = new SolidColorBrush
            (Color.FromRgb(60, 60, 60));
    }

    /// <summary>
    /// Redeclaring IButtonPalette makes interface reads use these three brushes; typed as the base
    /// class, the standard ones are returned.
    /// </summary>
    internal class MonteCarloSpecialKeyPalette : MonteCarloStandardKeyPalette, IButtonPalette
    {
        public Brush BackgroundNormal { get; } = new SolidColorBrush
            (Color.FromRgb(30, 30, 35));

        /// <summary>
        /// The gradient runs from top to bottom. Because the first stop sits at offset 0.5, the
        /// upper half is solid (50, 50, 50) and only the lower half blends to (80, 80, 80), so
        /// pressed special keys grow lighter toward the bottom.
        /// </summary>
        public Brush BackgroundPressed { get; } = new LinearGradientBrush(
            new GradientStopCollection(
                new GradientStop[] 
                { 
                    new GradientStop(Color.FromRgb(50, 50, 50), 0.5),
                    new GradientStop(Color.FromRgb(80, 80, 80), 1.0)
                }),
            new Point(0.0, 0.0),
            new Point(0.0, 1.0));

        public Brush Border { get; } = Brushes.Black;
    }

    internal class MonteCarloStandardKeyPalette : IButtonPalette
    {
        public Brush BackgroundNormal { get; } = new SolidColorBrush
            (Color.FromRgb(200, 1, 1));

        /// <summary>
        /// Uses the same vertical layout as the special keys' pressed gradient, but darkens
        /// downward from (180, 1, 1) to (150, 1, 1).
        /// </summary>
        public Brush BackgroundPressed { get; } = new LinearGradientBrush(
            new GradientStopCollection(
                new GradientStop[]  
                { 
                    new GradientStop(Color.FromRgb(180, 1, 1), 0.5),
                    new GradientStop(Color.FromRgb(150, 1, 1), 1.0)
                }),
            new Point(0.0, 0.0),
            new Point(0.0, 1.0));

        /// <summary>
        /// Disabled standard keys use the same colour as a special key's normal background.
        /// </summary>
        public Brush BackgroundDisabled { get; } = new SolidColorBrush
            (Color.FromRgb(30, 30, 35));

        public Brush ForegroundNormal { get; } = new SolidColorBrush
            (Color.FromRgb(240, 240, 240));

        public Brush ForegroundPressed { get; } = new SolidColorBrush
            (Color.FromRgb(240, 240, 240));

        public Brush ForegroundDisabled { get; } = new SolidColorBrush
            (Color.FromRgb(60, 60, 60));

        public Brush Border { get; } = new SolidColorBrush
            (Color.FromRgb(25, 15, 15));

        public Brush Shadow { get; } = new SolidColorBrush
            (Color.FromRgb(0, 0, 0));
    }
}
