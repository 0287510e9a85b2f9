using System;

namespace Lorvalor.Platform.Configuration.Types
{
    /// <summary>
    /// When content may play: a window from <see cref="StartDate"/> to <see cref="EndDate"/>,
    /// repeated by <see cref="IntervalDefinition"/> for <see cref="EventLength"/> each time.
    /// </summary>
    public class MediaPlan
    {
        /// <summary>
        /// Set on a plan that locks out its parent's content during its window.
        /// </summary>
        public MediaPlan ParentMediaPlan { get; set; }

        public TimeIntervalDefinition IntervalDefinition { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public TimeSpan? EventLength { get; set; }
    }
}
