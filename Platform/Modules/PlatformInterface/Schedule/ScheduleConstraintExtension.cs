/*
 * Helpers that combine schedule constraints with OR logic and treat a missing constraint as always
 * open. OrConstraints enumerates the constraints it wraps and counts as open if any one of them is
 * open. It reports the earliest reopening hint among its closed members.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule
{
    public static class ScheduleConstraintExtension
    {
        public static IScheduleConstraint OrConstraints<T>(this IEnumerable<T> constraints)
            where T : IScheduleConstraint
        {
            return new OrConstraints<T>(constraints);
        }

        public static bool IsNullOrCanScheduleNow(this IScheduleConstraint constraint)
        {
            // A null constraint counts as open, so items without a constraint can always play.
            return constraint == null || constraint.CanScheduleNow;
        }
    }

    public class OrConstraints<T> : IEnumerable<T>, IScheduleConstraint
        where T : IScheduleConstraint
    {
        private IEnumerable<T> constraints;

        public OrConstraints(IEnumerable<T> constraints)
        {
            this.constraints = constraints;
        }

        #region IEnumerator members

        public IEnumerator<T> GetEnumerator()
        {
            return constraints.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return constraints.GetEnumerator();
        }

        #endregion

        #region IScheduleConstraint members

        public bool CanScheduleNow
        {
            get
            {
                // A null or empty set counts as open now, yet CanSchedule on an empty set returns
                // false, because Any on an empty sequence is false.
                if (constraints == null || constraints.Count() == 0) return true;
                return constraints.Any(li => li.CanScheduleNow);
            }
        }

        public DateTime NextScheduleValidHint
        {
            // Only closed members contribute hints; if every member is open, the result is
            // default(DateTime).
            get { return constraints.Where(li => !li.CanScheduleNow).Select(li => li.NextScheduleValidHint).OrderBy(li => li).FirstOrDefault();}
        }

        public bool CanSchedule(DateTime dateTime)
        {
            return constraints.Any(li => li.CanSchedule(dateTime));
        }
        #endregion
    }
}
