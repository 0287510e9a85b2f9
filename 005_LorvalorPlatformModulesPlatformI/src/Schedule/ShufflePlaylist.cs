namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule {
    #region using

    using Lorvalor.Platform.Common.Interfaces;
    using Lorvalor.Platform.Configuration.Interfaces;
    using Lorvalor.Platform.Configuration.Types.Schedule;
    using Lorvalor.Platform.Configuration.Types.Schedule.Scheduling;
    using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;

    #endregion

    /// <summary>
    ///   <see cref="SequencePlaylist{D}" /> that automatically shuffles items during initialization.
    /// </summary>
    public class ShufflePlaylist<T> : SequencePlaylist<T> where T : IContentSettings {}
}
