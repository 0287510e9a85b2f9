namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule {
    #region using

    using System;

    #endregion

    /// <summary>
    ///   Represents a period (timeframe) constraint during which a item can be scheduled.
    /// </summary>
    public interface IScheduleConstraint {
        /// <summary>
        ///   Indicates whether this item can be scheduled now.
        /// </summary>
        bool CanScheduleNow { get; }

        /// <summary>
        ///   Indicates the next item validated time based on the current date-time of next schedule call.
        /// </summary>
        DateTime NextScheduleValidHint { get; }

        /// <summary>
        ///   Verifies whether this <see cref="IScheduleItem"/> can be scheduled during given datetime
        /// </summary>
        /// <param name="dateTime">The date time to compare</param>
        /// <returns>True if can be scheduled at given time, False otherwise</returns>
        bool CanSchedule(DateTime dateTime);
    }
}
