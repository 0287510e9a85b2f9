/*
 * Filters task settings by time and picks among them by priority. ActiveAt and ActiveBetween test
 * time windows, HighestPriority keeps the best-ranked task, and NextAfter takes the earliest
 * upcoming start, using HighestPriority to break ties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvalor.Platform.Configuration.Types.Settings;

namespace Lorvalor.Platform.Modules.Controllers.Modern
{
    internal static class TaskExtensionMethods
    {
        internal static IEnumerable<ContentTaskSettings> ActiveAt(this IEnumerable<ContentTaskSettings> tasks, DateTime datetime)
        {
            // The window is half-open: a task from 10:00 to 12:00 is active at 10:00 but not at
            // 12:00.
            return tasks.Where(t => t.StartTime <= datetime && t.EndTime > datetime);
        }

        /// <summary>
        /// Vyhledá task nejvyšší priority. Pro prázdnou kolekci vrací null.
        /// </summary>
        internal static ContentTaskSettings HighestPriority(this IEnumerable<ContentTaskSettings> tasks)
        {
            ContentTaskSettings result = null;
            
            foreach (var t in tasks)
            {
                // The first task is taken, and a later task replaces it only when
                // HasHigherPriority returns true against the current result.
                if (result == null || t.HasHigherPriority(result))
                    result = t;
            }

            return result;
        }

        internal static IEnumerable<ContentTaskSettings> ActiveBetween(this IEnumerable<ContentTaskSettings> tasks, DateTime startTime, DateTime endTime)
        {
            // An overlap test: a task from 11:00 to 13:00 counts for the range 12:00 to 14:00, but
            // a task ending exactly at 12:00 does not.
            return tasks.Where(t => t.StartTime < endTime && t.EndTime > startTime);
        }

        internal static ContentTaskSettings NextAfter(this IEnumerable<ContentTaskSettings> tasks, DateTime moment)
        {
            // A task starting exactly at moment counts as upcoming.
            var futureTasks = tasks.Where(t => t.StartTime >= moment).ToArray();
            if (futureTasks.Length == 0)
                return null;

            var earliestTime = futureTasks.Min(t => t.StartTime);
            return futureTasks.Where(t => t.StartTime == earliestTime).HighestPriority();   // když je jich více než jeden:
        }
    }
}
