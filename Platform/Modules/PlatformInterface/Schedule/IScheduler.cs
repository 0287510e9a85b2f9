namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule {
    #region using

    using System;
    using System.Collections.Generic;

    #endregion

    /// <summary>
    ///   Represents a scheduler that can schedule items.
    /// </summary>
    public interface IScheduler<T> : IScheduleConstraint where T : IScheduleItem {
        /// <summary>
        ///   Sets or gets the scheduled items to be run.
        /// </summary>
        IEnumerable<T> Schedule { get; set; }

        /// <summary>
        ///   Advanced the time schedule of the scheduler.
        /// </summary>
        void AdvanceTime(TimeSpan timeSpan);

        /// <summary>
        /// Tells the scheduler that is it time to start a new item.
        /// </summary>
        T ScheduleNext();
    }
}
