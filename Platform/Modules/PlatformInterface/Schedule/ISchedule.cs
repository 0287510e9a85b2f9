namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule {
    #region using

    using System;
    using System.Reactive;
    using Lorvalor.Platform.Configuration.Interfaces;
    using Lorvalor.Platform.Configuration.Types.Schedule;
    using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;

    #endregion

    /// <summary>
    ///   Schedules the playback of media items (videos, images, content).
    /// </summary>
    public interface ISchedule<T> : IContentStructure<T> where T : IContentSettings{
        /// <summary>
        ///   Determines whether the synchronization for this playlist should be logged (different for localtime playlists).
        /// </summary>
        bool Durable { get; }

        /// <summary>
        /// Gets the cut duration in seconds at the end of content. (if set to 0 cut is turned off)
        /// </summary>
        int Cut { get; }

        /// <summary>
        /// Gets the fading parameters
        /// </summary>
        FadingSettings Fading { get; }

        /// <summary>
        ///   Returns the currenly evaluated playlist item.
        /// </summary>
        IContentStructureSettings<T> CurrentContent { get; }

        /// <summary>
        ///   Returns the next playlist item that should be evaluated, if any is available. Otherwise, returns null.
        /// </summary>
        IContentStructureSettings<T> NextContent { get; }

        /// <summary>
        ///   Resets the playlist timer and start over the playlist evaluation. Any evaluated item are discarded!
        /// </summary>
        void Reset();

        /// <summary>
        /// Informs the playlist that item playback has finished.
        /// </summary>       
        void ItemPlayFinished(IContentStructureSettings<T> content);

        /// <summary>
        /// If the playback of playlist is indefinite returns observer from source with next value. 
        /// Otherwise returns an observer that expires when playback of whole playlist ends. 
        /// </summary>
        /// <returns>Observer</returns>
        IObservable<Unit> playlistFinishedObs();

        /// <summary>
        /// Saves the current state of this playlist to a string
        /// </summary>
        /// <returns>Current playlist state</returns>
        string SavePlaylistState();

        /// <summary>
        /// Loads a state of this playlist from a string
        /// </summary>
        /// <param name="playlistState">Playlist</param>
        void LoadPlaylistState(string playlistState);


        /// <summary>
        /// Changes the position of a playlist to start playing at <see cref="time"/> if the playlist is indefinite.
        /// Does nothing when playlist has a concrete length.
        /// </summary>
        /// <param name="time">New position in time</param>
        void JumpInTime(TimeSpan time);
    }
}
