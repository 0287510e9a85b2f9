using System;
using System.Collections.Generic;
using System.Linq;
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;

namespace Lorvalor.Platform.Modules.Controllers.Modern
{
    internal class TaskHelper
    {
        /// <summary>
        /// In all methods, all tasks are considered interchangeable.
        /// The <see cref="ContentTaskSettings.Content"/> property is irrelevant for all methods.
        /// <para>All tasks must be for the same Target.Screen.Name.</para>
        /// </summary>
        private readonly IEnumerable<ContentTaskSettings> _tasks;

        public TaskHelper(IEnumerable<ContentTaskSettings> tasks)
        {
            _tasks = tasks;
        }

        /// <summary>
        /// Generuje aktuální task na daný target. Reaguje na čas 'teď'. Vrací <see cref="EmptyTaskSettings"/> například v případě, že se jedná o mezeru mezi playlisty.
        /// </summary>
        public ContentTaskSettings GenerateCurrent()
        {
            // Depends on the wall clock, so two calls can give different results.
            return GenerateBest(DateTime.Now);
        }

        public ContentTaskSettings GenerateBest(DateTime dateTime)
        {
            // Null when there are no tasks at all, and also when there is no current task and
            // nothing upcoming.
            if (!_tasks.Any())
                return null;

            var best = FindBest(dateTime);
            if (best == null)
            {
                // mezera mezi taskama:
                var nextStart = _tasks.NextAfter(dateTime);
                if (nextStart == null)
                    return null;

                // Fills a gap from now until the next start. With a next task at 14:00 and the
                // time 13:20, the gap runs 13:20–14:00.
                return new EmptyTaskSettings(dateTime, nextStart.StartTime, nextStart.Target);
            }

            // zkrátit na právě začátek následujícího tasku, pokud je nejvyšší prioritoy:
            var endTime = CalculateEndTime(best, dateTime);
            // A new instance is returned, so reference comparison against the source tasks does
            // not match it.
            return new ContentTaskSettings(best.StartTime, endTime, best.Priority, best.Target, best.Content);
        }

        public ContentTaskSettings FindCurrent()
        {
            return FindBest(DateTime.Now);
        }

        public ContentTaskSettings FindBest(DateTime dateTime)
        {
            return _tasks.ActiveAt(dateTime).HighestPriority();
        }

        #region AuxiliaryMethods

        /// <summary>
        ///  Kolik mám pustit daný task, když je možné ho přerušit daleko dříve než je definované jeho existenční období?
        /// </summary>
        private DateTime CalculateEndTime(ContentTaskSettings original, DateTime dateTime)
        {
            if (original == null)
                throw new ArgumentNullException(nameof(original));

            // Cut-off points are worked out from the dateTime passed to GenerateBest.
            var reference = _tasks.Where(t => !ReferenceEquals(t, original))      // nesmí to samo se sebou vyluzvávat hlášky
                                 .ActiveBetween(dateTime, original.EndTime)
                                 .Where(t => t.HasHigherPriority(original))     // task je možné nahradit jen lepším
                                 .ToArray();

            // Example: best runs 10:00–12:00, and a higher-priority task starts at 11:15, so the
            // result ends at 11:15.
            return reference.Any() ? reference.Min(t => t.StartTime) : original.EndTime;
        }

        #endregion
    }
}
