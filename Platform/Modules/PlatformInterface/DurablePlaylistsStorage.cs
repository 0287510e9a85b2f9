/*
 * Keeps one process-wide dictionary of schedules per content type, keyed by schedule id.
 * ScheduleCreator uses it to hand back the same durable playlist for repeated requests. Per-type
 * sets are created lazily under a lock on the registry. ResetAll empties every set without
 * removing any set from the registry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvalor.Platform.Modules.PlatformInterface.Schedule;
using Lorvalor.Platform.Configuration.Interfaces;

namespace Lorvalor.Platform.Modules.PlatformInterface
{
    public class DurablePlaylistsStorage
    {
        /// <summary>
        /// Each value stored under a key is a ScheduleSet&lt;T&gt; for that same T, which is what
        /// makes the cast in GetSchedules valid.
        /// </summary>
        private static readonly Dictionary<Type, IScheduleControllerSet> INSTANCES = new Dictionary<Type, IScheduleControllerSet>();

        public static ScheduleSet<T> GetSchedules<T>()
            where T : IContentSettings, IEquatable<T>
        {
            var type = typeof(T);
            lock (INSTANCES)
            {
                if (!INSTANCES.ContainsKey(type))
                    INSTANCES.Add(type, new ScheduleSet<T>());
                return (ScheduleSet<T>)INSTANCES[type];
            }
        }

        public static void ResetAll()
        {
            KeyValuePair<Type, IScheduleControllerSet>[] instances;
            lock (INSTANCES)
            {
                // Reset runs on a snapshot taken outside the lock, so a type registered after the
                // snapshot is not cleared by this call.
                instances = INSTANCES.ToArray();
            }
            foreach (var instance in instances)
            {
                instance.Value.Reset();
            }
        }

        /// <summary>
        /// This non-generic interface lets ResetAll clear sets of different T through a single
        /// dictionary.
        /// </summary>
        public interface IScheduleControllerSet
        {
            void Reset();
        }

        public class ScheduleSet<T> : Dictionary<string, ISchedule<T>>, IScheduleControllerSet
            where T : IContentSettings, IEquatable<T>
        {
            public void Reset()
            {
                Clear();
            }
        }
    }
}
