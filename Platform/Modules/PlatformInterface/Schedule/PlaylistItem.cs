using System;
using System.Collections.Generic;

using Lorvalor.Platform.Configuration.Types;
using Lorvalor.Platform.Modules.PlatformInterface.Content;

namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule
{
    public class PlaylistItem : ILogicalCompositeItem, IScheduleItem
    {
        #region ILogicalCompositeItem Members

        public ILogical Item { get; set; }

        public string Id { get; set; }

        /// <summary>
        /// Promenna oznacijici zpusob planovani tohoto prvku. -&gt; co znamena jako celek
        /// vychazi se z NOW je to nebo ne
        /// </summary>
        public List<IScheduleConstraint> MediaPlans { get; set; }

        public TimeSpan ScheduleTime { get; set; }

        public TimeSpan SchedulePeriod { get; set; }

        public IScheduleConstraint ScheduleConstraint
        {
            // Several plans are combined into one constraint that can schedule when any of them
            // can; an item without plans has no constraint. The result is rebuilt on every read,
            // so changes to MediaPlans are picked up at once.
            get { return MediaPlans?.OrConstraints(); }
        }

        public int SchedulePriority { get; set; }
        public double Volume { get; set; }

        #endregion

        public override string ToString()
        {
            // Reading CanScheduleNow here evaluates the constraint against the current time, so
            // the text can differ between calls.
            return $"PlaylistItem({ScheduleTime}/{SchedulePeriod}, P={ScheduleConstraint.IsNullOrCanScheduleNow()}, Item={Item})";
        }
    }
}
