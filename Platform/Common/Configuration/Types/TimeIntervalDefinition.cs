using System.Collections.Generic;

namespace Lorvalor.Platform.Configuration.Types
{
    /// <summary>
    /// How a media plan repeats: every <see cref="IntervalCount"/> days, weeks or months.
    /// </summary>
    public class TimeIntervalDefinition
    {
        public enum TimeIntervalBaseType
        {
            Day,
            Week,
            Month
        }

        public TimeIntervalBaseType Type { get; set; }

        public int IntervalCount { get; set; } = 1;

        /// <summary>
        /// Largest number of repeats, or "NO" or empty for no limit.
        /// </summary>
        public string ExtraInfo { get; set; } = string.Empty;

        /// <summary>
        /// Days of a repeated week on which the plan plays.
        /// </summary>
        public List<WeekDay> AffectedDays { get; set; } = new List<WeekDay>();

        /// <summary>
        /// Day of week on which a monthly plan plays.
        /// </summary>
        public WeekDay? Day { get; set; }

        /// <summary>
        /// Which <see cref="Day"/> of the month a monthly plan plays on, counted from 1.
        /// </summary>
        public int? DayOrderNumber { get; set; }
    }
}
