/*
 * Checks how TaskHelper.GenerateBest picks the content task to play at a given moment, with every
 * time given in hours relative to NOW. Among the tasks running at that moment the highest priority
 * wins, but it is cut off where any higher-priority task starts. Ties go to the task earlier in
 * the list. A gap gets an empty task that lasts up to the next start, and when nothing lies ahead
 * the result is null.
 */
using System;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.Modules.Controllers.Modern;
using Xunit;

namespace Lorvalor.Tests.Controller
{
    public class TaskHelperTests
    {
        private static readonly DateTime NOW = DateTime.Now;

        private static ContentTaskSettings Task(double startHours, double endHours, int priority, string target = "display1.primary")
            => new ContentTaskSettings(NOW.AddHours(startHours), NOW.AddHours(endHours), priority, target, null);

        [Fact]
        public void HighestPriorityPlaysUntilAHigherPriorityTaskStarts()
        {
            var higher = Task(0.5, 3, 10);
            // At NOW the running tasks have priorities 1 and 5, so the 5 wins. The priority 10
            // task starts at +0.5 h and cuts it short, so it ends there instead of at +1 h.
            var current = new TaskHelper(new[] { Task(-1, 2, 1), Task(-1, 1, 5), higher }).GenerateBest(NOW);

            Assert.Equal(5, current.Priority);
            Assert.Equal(higher.StartTime, current.EndTime);

            // At +4 h the priority 10 task has already ended at +3 h, so the priority 1 task plays
            // to its own end at +6 h.
            var later = new TaskHelper(new[] { Task(-1, 6, 1), higher }).GenerateBest(NOW.AddHours(4));
            Assert.Equal(NOW.AddHours(6), later.EndTime);
        }

        [Fact]
        public void OfTasksWithEqualPriorityTheFirstPlays()
        {
            var first = Task(-1, 1, 3, "display1.first");

            Assert.Equal("display1.first", new TaskHelper(new[] { first, Task(-2, 2, 3, "display1.second") }).GenerateBest(NOW).Target);
        }

        [Fact]
        public void GapIsFilledUntilTheNextTaskAndNothingLeftGivesNull()
        {
            var next = Task(1, 2, 0, "display1.next");

            // The only past task ended at -2 h, so the gap runs from NOW to the next task at +1 h
            // and carries that task's target.
            var gap = new TaskHelper(new[] { Task(-3, -2, 9), next }).GenerateBest(NOW);
            Assert.IsType<EmptyTaskSettings>(gap);
            Assert.Equal(NOW, gap.StartTime);
            Assert.Equal(next.StartTime, gap.EndTime);
            Assert.Equal("display1.next", gap.Target);
            Assert.NotNull(gap.Content);

            Assert.Null(new TaskHelper(new[] { Task(-3, -2, 9) }).GenerateBest(NOW));
            Assert.Null(new TaskHelper(new ContentTaskSettings[0]).GenerateBest(NOW));
        }
    }
}
