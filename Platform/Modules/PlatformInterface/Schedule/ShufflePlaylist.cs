namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule {
    #region using

    using System;
    using System.Linq;
    using Lorvalor.Platform.Common.Interfaces;
    using Lorvalor.Platform.Configuration.Interfaces;
    using Lorvalor.Platform.Configuration.Types.Schedule;
    using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;

    #endregion

    /// <summary>
    ///   <see cref="SequencePlaylist{D}" /> that automatically shuffles items during initialization.
    /// </summary>
    public class ShufflePlaylist<T> : SequencePlaylist<T> where T : IContentSettings {
        /// <summary>
        /// The same items as the settings' sequence, in a random order that every pass keeps.
        /// </summary>
        public ShufflePlaylist(ShufflePlaylistSettings<T> sett) : base((ScheduleSettings<T>)sett) {
            var random = new Random();
            PlaylistContent = sett.Sequence.OrderBy(item => random.Next()).ToList();
            CurrentContent = PlaylistContent.FirstOrDefault();
            _cursor = SetContent(0);
        }
    }
}
