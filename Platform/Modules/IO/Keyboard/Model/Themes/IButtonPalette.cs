using System.Windows.Media;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Model.Themes
{
    /// <summary>
    /// Represents the individual palette for buttons (<see cref="Lorvalor.Platform.Modules.IO.Keyboard.Controls.KeyButton" />).
    /// </summary>
    public interface IButtonPalette
    {
        /// <summary>
        /// Gets the color for background when the key is not pressed.
        /// </summary>
        /// <value>The background normal.</value>
        Brush BackgroundNormal { get; }

        /// <summary>
        /// Gets the color for background when the key is pressed.
        /// </summary>
        /// <value>The background pressed.</value>
        Brush BackgroundPressed { get; }

        /// <summary>
        /// Gets the color for background when the key is disabled.
        /// </summary>
        /// <value>The background disabled.</value>
        Brush BackgroundDisabled { get; }

        /// <summary>
        /// Gets the color of the foreground.
        /// </summary>
        /// <value>The foreground normal.</value>
        Brush ForegroundNormal { get; }

        /// <summary>
        /// Gets the color of the foreground when the key is pressed.
        /// </summary>
        /// <value>The foreground pressed.</value>
        Brush ForegroundPressed { get; }

        /// <summary>
        /// Gets the color of the foreground when the key is disabled.
        /// </summary>
        /// <value>The foreground disabled.</value>
        Brush ForegroundDisabled { get; }

        /// <summary>
        /// Gets the color of the border.
        /// </summary>
        /// <value>The border.</value>
        Brush Border { get; }

        /// <summary>
        /// Gets the color of the shadow.
        /// </summary>
        /// <value>The shadow.</value>
        Brush Shadow { get; }
    }
}
