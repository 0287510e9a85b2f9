using System;
using System.Windows;
using Lorvalor.Platform.Configuration.Types;

namespace Lorvalor.Platform.Modules.Media.Interfaces.Viewer.Interfaces
{
    /// <summary>
    /// Plays one medium in a UI element.
    /// </summary>
    public interface IMediaViewer
    {
        /// <summary>
        /// Element that shows the medium.
        /// </summary>
        UIElement UiElement { get; }

        double Volume { get; set; }

        /// <summary>
        /// Raised when the medium has played to its end.
        /// </summary>
        event EventHandler MediaEnded;

        void Play(PlayLength trackLength);

        void Stop();

        void Close();

        void MuteViewer();

        void UnmuteViewer();
    }
}
