namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule {
    #region using

    using System;
    using System.Windows;

    #endregion

    /// <summary>
    /// Mute is true when the sound should be muted.
    /// </summary>
    public delegate void VolumeHandler(bool mute);

    /// <summary>
    /// Gets the type and name of an item when it ends, for logging.
    /// </summary>
    public delegate void LogHandler(string itemType, string name);

    /// <summary>
    ///   Represents visual metadata for UI. (Images, HTML, PDF, etc).
    /// </summary>
    public interface IVisual : IDisposable {
        /// <summary>
        ///   Represents a UI element which is to be used in a tree.
        /// </summary>
        UIElement UIElement { get; }

        /// <summary>
        ///   Invoked when <see cref="IVisual" /> finished playing its visual content.
        /// </summary>
        event EventHandler VisualEnded;

        /// <summary>
        /// Raised when the visual asks for its sound to be muted or unmuted.
        /// </summary>
        event VolumeHandler VolumeChange;

        /// <summary>
        /// Raised when the visual starts an item that is part of the schedule.
        /// </summary>
        event EventHandler PlayingScheduledItem;

        /// <summary>
        /// Raised when the visual starts an item that is not part of the schedule.
        /// </summary>
        event EventHandler PlayingUnscheduledItem;

        /// <summary>
        /// Reports the type and name of an item that has finished, for logging.
        /// </summary>
        event LogHandler ItemEnded;
    
        /// <summary>
        ///   Plays this item.
        /// </summary>
        void Play(bool playMuted);

        /// <summary>
        ///   Indicates whether the visual has sound. Changes only important when the playlist length is set to indefinite.
        /// </summary>
        bool HasSound { get; set; }

        /// <summary>
        ///   Volume of visual is zero
        /// </summary>
        void Mute();

        /// <summary>
        ///   Volume of visual is set to original
        /// </summary>
        void Unmute();
    }
}
