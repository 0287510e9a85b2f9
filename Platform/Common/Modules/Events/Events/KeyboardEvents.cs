using System.Windows;
using Lorvalor.Platform.Configuration.Types.Settings;

namespace Lorvalor.Platform.Modules.Events.Events
{
    /// <summary>
    /// Shows or hides the on-screen keyboard; the settings say how it looks, and null keeps the
    /// defaults.
    /// </summary>
    public class ShowKeyboardEvent : BaseEvent
    {
        public ShowKeyboardEvent(bool show, SettingsParameters settings = null)
        {
            Show = show;
            Settings = settings;
        }

        public bool Show { get; }

        public SettingsParameters Settings { get; }
    }

    /// <summary>
    /// Moves the on-screen keyboard back to its place.
    /// </summary>
    public class ResetKeyboardEvent : BaseEvent
    {
    }

    /// <summary>
    /// The on-screen keyboard is being dragged; the pointer is at <see cref="Offset"/> from the
    /// keyboard's top left corner.
    /// </summary>
    public class KeyboardDragAction : BaseEvent
    {
        public Point Offset { get; set; }
    }
}
