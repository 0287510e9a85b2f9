/*
 * Picks the next item from a set of periodic items, each of which wants ScheduleTime of play every
 * SchedulePeriod. It keeps a virtual clock in seconds that grows by each chosen item's play time.
 * Setting Schedule builds a deadline and play-count record for each item and notes the earliest
 * time a currently blocked constraint may reopen; once that time passes, ScheduleNext resets all
 * state. Among items allowed now, it prefers those whose deadline has come, ordered by deadline or
 * slack and, under overload, by priority. The class is itself a constraint that is open whenever
 * any of its items can play.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvalor.Platform.Configuration.Interfaces;

namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule
{
    public class DynamicScheduler<T> : IScheduler<T>, IScheduleConstraint
        where T : IScheduleItem
    {
        /// <summary>
        /// Holds every item, including zero-period ones. Constraint checks and Reset read it, while
        /// picking uses only the items dictionary.
        /// </summary>
        private IEnumerable<T> schedule;
        public IEnumerable<T> Schedule
        {
            get { return schedule; }
            set
            {
                if (value == null) throw new ArgumentNullException();

                schedule = value;
                // Zero-period items are left out, so they are never picked and never divide by
                // zero in the load sums below.
                items = schedule
                    .Where(li => li.SchedulePeriod.CompareTo(TimeSpan.Zero) != 0)
                    .ToDictionary(li => li, li => new ItemInfo {Deadline = 0});

                var inaccessible = schedule.Where(li => li.ScheduleConstraint != null && !li.ScheduleConstraint.CanSchedule(DateTime.Now));
                if (inaccessible == null || inaccessible.Count() == 0)
                    return;
                // The earliest hint among blocked items is the moment ScheduleNext resets. When
                // nothing is blocked, the field keeps its current value, which starts at
                // DateTime.MaxValue.
                nextMediaPlanChange = inaccessible.Min(li => li.ScheduleConstraint.NextScheduleValidHint);
            }
        }

        private DateTime nextMediaPlanChange = DateTime.MaxValue;
        private IDictionary<T, ItemInfo> items;
        /// <summary>
        /// Virtual clock in seconds. It grows by each picked item's ScheduleTime and by
        /// AdvanceTime, and deadlines are compared against it.
        /// </summary>
        private double time;
        private int underUtilizationCount;
        /// <summary>
        /// Excluded from the due candidates so the same item is not picked twice in a row; the
        /// not-due fallback path does not exclude it.
        /// </summary>
        private T lastScheduled;

        public ISchedulePreviousConstraint<T> PreviousConstraint { get; set; }

        public T ScheduleNext()
        {
            if (DateTime.Now >= nextMediaPlanChange)
            {
                Reset();
            }

            var schedulable = items.Where(li =>
                li.Key.ScheduleConstraint == null || li.Key.ScheduleConstraint.CanScheduleNow);

            // Total load is the sum of play time divided by period. For example, 30 s every 60 s
            // plus 45 s every 60 s gives 1.25, which is more than fits, so priority ordering kicks
            // in below.
            var applicableUtilization = schedulable.Sum(li => li.Key.ScheduleTime.TotalSeconds / li.Key.SchedulePeriod.TotalSeconds);

            var deadlines = schedulable.Where(li => li.Value.Deadline <= time);
            // The highest priority among due items; it is null when none are due, which makes the
            // share 0.
            var topLevelReadyPriority = deadlines.Max(li => (int?)li.Key.SchedulePriority);
            double topLevelDeadlineShare = topLevelReadyPriority == null
                ? 0
                : deadlines
                    .Where(li => li.Key.SchedulePriority == topLevelReadyPriority)
                    .Sum(li => li.Key.ScheduleTime.TotalSeconds / li.Key.SchedulePeriod.TotalSeconds);

            var accept = schedulable
                .Where(li => !li.Key.Equals(lastScheduled));

            if (PreviousConstraint != null)
            {
                // filtering
                accept = accept
                    .Where(li => PreviousConstraint.CanSchedule(li.Key, lastScheduled));
            }

            // sorting
            var sorted = topLevelDeadlineShare > 1.0
                ? accept.OrderBy(li => li.Value.Deadline)
                : accept.OrderBy(li => li.Key.SchedulePeriod.TotalSeconds - li.Key.ScheduleTime.TotalSeconds);

            // LINQ sorting is stable, so priority becomes the primary key and the earlier order
            // only breaks ties within one priority.
            sorted = applicableUtilization > 1.0
                ? sorted.OrderByDescending(li => li.Key.SchedulePriority)
                : sorted;

            var candidates = sorted.Where(li => li.Value.Deadline <= time);

            var anyDue = candidates.Any();
            underUtilizationCount += anyDue ? 0 : 1;

            // When nothing is due, the pick falls back to all schedulable items, ranked by period
            // divided by clock seconds per play, lowest first. With period 60, time 120 and 4
            // plays this gives 60/30 = 2. When time is above 0, an item never played divides by
            // zero, scores 0 and comes first. Slack is the tie-break because the sort is stable.
            candidates = anyDue
                ? candidates
                : schedulable
                    .OrderBy(li => li.Key.SchedulePeriod.TotalSeconds - li.Key.ScheduleTime.TotalSeconds)
                    .OrderBy(
                        li =>
                            li.Key.SchedulePeriod.TotalSeconds/(time/li.Value.PlayedTimes));

            if (candidates != null && candidates.Any())
            {
                KeyValuePair<T, ItemInfo> item = candidates.First();
                // Pushing the deadline one period forward makes the item due again one period of
                // virtual time later.
                items[item.Key].Deadline += item.Key.SchedulePeriod.TotalSeconds;
                item.Value.PlayedTimes++;
                lastScheduled = item.Key;

                time += item.Key.ScheduleTime.TotalSeconds;
                return item.Key;
            }
            // Returns null for reference types, which DynamicPlaylist checks for.
            lastScheduled = default(T);
            return default(T);
        }

        /// <summary>
        /// resets whole schedule (all timers)
        /// </summary>
        public void Reset()
        {
            // Items is null until Schedule has been set.
            if (items != null)
            {
                items.ToList().ForEach(li =>
                {
                    li.Value.Deadline = 0;
                    li.Value.PlayedTimes = 0;
                });
            }
            this.time = 0;
            this.underUtilizationCount = 0;
            this.nextMediaPlanChange = DateTime.MaxValue;

            // The reopening time is recomputed from the current wall-clock time, just as the
            // Schedule setter does.
            var inaccessible = schedule.Where(li => li.ScheduleConstraint != null && !li.ScheduleConstraint.CanSchedule(DateTime.Now));
            if (inaccessible == null || inaccessible.Count() == 0)
                return;
            nextMediaPlanChange = inaccessible.Min(li => li.ScheduleConstraint.NextScheduleValidHint);
        }

        private class ItemInfo
        {
            public double Deadline { get; set; }
            public int PlayedTimes { get; set; }
        }

        public void AdvanceTime(TimeSpan timeSpan)
        {
            // Lets a caller move the clock forward for time not spent playing, which brings
            // deadlines due sooner.
            time += timeSpan.TotalSeconds;
        }

        #region IScheduleConstraint members

        public bool CanScheduleNow 
        {
            get
            {
                if (schedule == null) return false;
                return schedule.Any(li => li.ScheduleConstraint.IsNullOrCanScheduleNow());
            }
        }

        public DateTime NextScheduleValidHint
        {
            get
            {
                if (schedule == null || items == null) return default(DateTime);
                DateTime now = DateTime.Now;

                // Returns default when any item is unconstrained.
                DateTime nextCanBeScheduledItemScheduleConstraint = schedule.NextValidScheduleHint();

                // Takes the nearest future deadline among items open now, as seconds from the
                // clock: a deadline of 90 at time 30 gives 60, which becomes now plus 60 s.
                double deadline = Math.Max(items.ToList()
                    .OrderBy(li => li.Value.Deadline)
                    .Where(li => li.Key.ScheduleConstraint.IsNullOrCanScheduleNow() && li.Value.Deadline > time)
                    .Select(li => li.Value.Deadline).FirstOrDefault() - time, 0);
                DateTime nextCanBeScheduledItemDeadline = deadline != 0 ? now.AddSeconds(deadline) : default(DateTime);

                List<DateTime> hints = new List<DateTime>() { nextCanBeScheduledItemScheduleConstraint, nextCanBeScheduledItemDeadline };

                // Hints earlier than now, including default values, are dropped, and the earliest
                // remaining hint wins; if none remain, the result is default.
                DateTime nextDateTime = hints.Where(li => li >= now)
                    .OrderBy(li => li)
                    .FirstOrDefault();
                return nextDateTime;
            }
        }

        public bool CanSchedule(DateTime dateTime)
        {
            if (schedule == null) return false;
            return schedule.Any(li => li.ScheduleConstraint == null || li.ScheduleConstraint.CanSchedule(dateTime));
        }

        #endregion
    }
}
