using System.Windows.Media;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Model.Themes
{
    /// <summary>
    /// Represents the Keyboard theme.
    /// </summary>
    public interface IKeyboardTheme
    {
        /// <summary>
        /// Gets the button palette for standard key.
        /// </summary>
        /// <value>The standard key.</value>
        IButtonPalette StandardKey { get; }

        /// <summary>
        /// Gets the button palette for special key.
        /// </summary>
        /// <value>The special key.</value>
        IButtonPalette SpecialKey { get; }

        /// <summary>
        /// Gets the background of the border around <see cref="Controls.MyVirtualKeyboard" />.
        /// </summary>
        /// <value>The border.</value>
        Brush Border { get; }

        /// <summary>
        /// Gets the background of <see cref="Controls.MyVirtualKeyboard" />.
        /// </summary>
        /// <value>The background.</value>
        Brush Background { get; }
    }
}
