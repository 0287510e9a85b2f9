/*
 * Finds when a set of schedule items may next become playable. If any item has no constraint, the
 * set is always open and default(DateTime) is returned. Otherwise the earliest constraint hint is
 * used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvalor.Platform.Configuration.Interfaces;

namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule
{
    public static class ScheduleExtension
    {
        public static DateTime NextValidScheduleHint<T>(
            this IEnumerable<T> schedule
            )
            where T : IScheduleItem
        {
            var anyUnconstrained = schedule.Any(li => li.ScheduleConstraint == null);
            if (!anyUnconstrained)
            {
                // Sorting ascending and taking the first gives the earliest hint; an empty
                // schedule also ends here and yields default(DateTime).
                return schedule.Where(li => li.ScheduleConstraint != null)
                    .Select(li => li.ScheduleConstraint.NextScheduleValidHint)
                    .OrderBy(li => li)
                    .ToList()
                    .FirstOrDefault();
            }
            else
            {
                return default(DateTime);
            }
        }
    }
}
