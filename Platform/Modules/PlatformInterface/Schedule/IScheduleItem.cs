namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule {
    #region using

    using System;

    #endregion

    /// <summary>
    ///   Represents an item that can be scheduled within the <see cref="IScheduler{T}" />.
    /// </summary>
    public interface IScheduleItem {
        /// <summary>
        ///   Time at which should be this item played.
        /// </summary>
        TimeSpan ScheduleTime { get; }

        /// <summary>
        ///   Total "item length" which is occupied by this playlist item.
        /// </summary>
        TimeSpan SchedulePeriod { get; }

        /// <summary>
        ///   Defines validation constraints that can be applied to content that determines that the content can be scheduled
        ///   and played.
        /// </summary>
        IScheduleConstraint ScheduleConstraint { get; }

        /// <summary>
        ///   Content priority during scheduling.
        /// </summary>
        int SchedulePriority { get; }
    }
}
