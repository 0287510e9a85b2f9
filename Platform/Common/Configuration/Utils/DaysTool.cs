using System;
using Lorvalor.Platform.Configuration.Types;

namespace Lorvalor.Platform.Configuration.Utils
{
    /// <summary>
    /// Calendar helpers for media plans.
    /// </summary>
    public static class DaysTool
    {
        /// <summary>
        /// Calendar months from <paramref name="start"/> to <paramref name="date"/>; positive when
        /// the date is later.
        /// </summary>
        public static int GetMonthsDifference(DateTime start, DateTime date)
        {
            return (date.Year - start.Year) * 12 + date.Month - start.Month;
        }

        public static DayOfWeek ToDayOfWeek(this WeekDay day)
        {
            return day == WeekDay.Sunday ? DayOfWeek.Sunday : (DayOfWeek)(int)day;
        }

        public static WeekDay ToWeekDay(this DayOfWeek day)
        {
            return day == DayOfWeek.Sunday ? WeekDay.Sunday : (WeekDay)(int)day;
        }
    }
}
