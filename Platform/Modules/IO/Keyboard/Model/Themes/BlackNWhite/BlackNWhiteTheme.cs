/*
 * Black-and-white keyboard theme that pairs a light standard-key palette with a dark special-key
 * palette.
 */
using System.Windows.Media;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Model.Themes.BlackNWhite
{
    /// <summary>
    /// Represents the Black and White theme.
    /// </summary>
    /// <seealso cref="Lorvalor.Platform.Modules.IO.Keyboard.Model.Themes.IKeyboardTheme" />
    internal class BlackNWhiteTheme : IKeyboardTheme
    {
        /// <summary>
        /// Expression-bodied, so every read builds a new palette with fresh brushes.
        /// </summary>
        public IButtonPalette StandardKey => new BlackNWhiteStandardKeyPalette();

        public IButtonPalette SpecialKey => new BlackNWhiteSpecialKeyPalette();

        /// <summary>
        /// Created once per theme instance.
        /// </summary>
        public Brush Border { get; } = new SolidColorBrush(Color.FromRgb(60, 40, 30));

        public Brush Background { get; } = new SolidColorBrush(Color.FromRgb(60, 60, 60));
    }
}
