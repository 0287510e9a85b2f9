using System;
using System.Windows;
using Lorvalor.Platform.Configuration.Types.Settings;

namespace Lorvalor.Platform.Modules.Events.Events
{
    /// <summary>
    /// Shows, hides, moves or resizes a target; without <see cref="Show"/> it is only moved or
    /// resized.
    /// </summary>
    public class ShowTargetEvent : BaseEvent
    {
        public ShowTargetEvent(string target, bool? show, Point? location, Size? size)
        {
            Target = target;
            Show = show;
            Location = location;
            Size = size;
        }

        public string Target { get; }

        public bool? Show { get; }

        public Point? Location { get; }

        public Size? Size { get; }
    }

    /// <summary>
    /// Creates a target that plays nothing until it is given content.
    /// </summary>
    public class CreateTargetEvent : BaseEvent
    {
        public CreateTargetEvent(string target)
        {
            Target = target;
        }

        public string Target { get; }
    }

    /// <summary>
    /// Stops and removes a target.
    /// </summary>
    public class DestroyTargetEvent : BaseEvent
    {
        public DestroyTargetEvent(string target)
        {
            Target = target;
        }

        public string Target { get; }
    }

    /// <summary>
    /// Plays a medium on a target now, instead of its scheduled content.
    /// </summary>
    public class PlaybackPlayEvent : BaseEvent
    {
        public PlaybackPlayEvent(string url, string mime, string mediumReferenceId, PlaybackOptions options)
        {
            Url = url;
            Mime = mime;
            MediumReferenceId = mediumReferenceId;
            Options = options;
        }

        public string Url { get; }

        public string Mime { get; }

        /// <summary>
        /// Id under which the playback can be stopped.
        /// </summary>
        public string MediumReferenceId { get; }

        public PlaybackOptions Options { get; }

        /// <summary>
        /// Raised when the medium has played.
        /// </summary>
        public event EventHandler PlaybackFinished;

        public void OnPlaybackFinished()
        {
            PlaybackFinished?.Invoke(this, System.EventArgs.Empty);
        }
    }

    /// <summary>
    /// How an on-demand medium plays.
    /// </summary>
    public class PlaybackOptions
    {
        /// <summary>
        /// Target it plays on; null plays it on the default target.
        /// </summary>
        public string Target { get; set; }

        /// <summary>
        /// Show the target while the medium plays and hide it afterwards.
        /// </summary>
        public bool Popup { get; set; }

        /// <summary>
        /// Seconds it plays.
        /// </summary>
        public double Length { get; set; }

        public double Volume { get; set; } = 1;

        /// <summary>
        /// Name of a stretch mode, for example "Uniform".
        /// </summary>
        public string Stretch { get; set; }

        public SettingsParameters Parameters { get; set; }
    }

    /// <summary>
    /// Stops the on-demand medium of the given id.
    /// </summary>
    public class PlaybackStopEvent : BaseEvent
    {
        public PlaybackStopEvent(string mediumReferenceId)
        {
            MediumReferenceId = mediumReferenceId;
        }

        public string MediumReferenceId { get; }
    }

    /// <summary>
    /// Starts the screensaver.
    /// </summary>
    public class ScreensaverEvent : BaseEvent
    {
    }

    /// <summary>
    /// The screen controller is applying new target settings.
    /// </summary>
    public class VisualControllerSettingsApplying : BaseEvent
    {
    }

    /// <summary>
    /// A player window is ready.
    /// </summary>
    public class PlayerWindowReadyEvent : BaseEvent
    {
        public PlayerWindowReadyEvent(IntPtr? windowHandle)
        {
            WindowHandle = windowHandle;
        }

        public IntPtr? WindowHandle { get; }
    }
}
