/*
 * A behavior condition whose Start runs its action right away through the base TryInvokeAction.
 * Start returns false when the action threw, which the base logs. Stop does nothing.
 */
using Lorvalor.Platform.Modules.Controllers.Modern.Types.Behavior.Actions;
using Lorvalor.Platform.Common.Interfaces;

namespace Lorvalor.Platform.Modules.Controllers.Modern.Types.Behavior.Conditions
{
    internal class ApplicationStartCondition : BehaviorConditionBase
    {
        public ApplicationStartCondition(string displayName, BehaviorActionBase action, INiceLogger logger) : base(displayName, action, logger) { }

        public override bool Start()
        {
            return TryInvokeAction();
        }

        public override void Stop()
        {
            // noop
        }
    }
}
