/*
 * Compares two screen targets by their task lists. SameTasks checks the lists position by
 * position, and CurrentTaskIsSame builds the current task of each target with TaskHelper and
 * compares the two results with Equals.
 */
using System.Linq;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Attributes.Enums;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.Modules.Controllers.Modern.Types;

namespace Lorvalor.Platform.Modules.Controllers.Modern
{
    internal static class TargetHelper
    {
        [ThreadSafety(SafetyKind.Unknown)]
        internal static bool SameTasks([CanBeNull] ScreenTarget a, [CanBeNull] ScreenTarget b)
        {
            if (a== null)
                return b == null;

            if (b == null)
                return false;

            var aTasks = a.Tasks;
            var bTasks = b.Tasks;

            if (aTasks.Count != bTasks.Count)
                return false;

            // True only when every task equals the task at the same index in bTasks, so the same
            // tasks in a different order count as different. For example, [X, Y] against [Y, X]
            // gives false.
            return !aTasks.Where((t, i) => !Equals(t, bTasks[i])).Any();
        }

        public static bool CurrentTaskIsSame(ScreenTarget newTarget, ScreenTarget oldTarget)
        {
            // Each TaskHelper calls GenerateCurrent, which reads DateTime.Now and returns null, an
            // EmptyTaskSettings or a new ContentTaskSettings. The result therefore depends on how
            // those types implement Equals.
            return Equals(new TaskHelper(newTarget.Tasks).GenerateCurrent(),
                          new TaskHelper(oldTarget.Tasks).GenerateCurrent());
        }
    }
}
