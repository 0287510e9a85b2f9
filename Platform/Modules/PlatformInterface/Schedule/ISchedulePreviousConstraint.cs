namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule {
    /// <summary>
    /// Represents a transition constraint applicable to an zero-or-more item composite that 
    /// allows the reorder the pieces as per user preference.
    /// </summary>
    public interface ISchedulePreviousConstraint<T> where T : IScheduleItem {

        /// <summary>
        /// Decides whether the two items can be scheduled in a specific order.
        /// </summary>
        bool CanSchedule(T next, T previous);
    }
}
