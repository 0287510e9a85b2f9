/*
 * A behavior condition whose Start returns true without invoking its action and whose Stop does
 * nothing. The action given to the constructor is only held by the base class.
 */
using Lorvalor.Platform.Modules.Controllers.Modern.Types.Behavior.Actions;
using Lorvalor.Platform.Common.Interfaces;

namespace Lorvalor.Platform.Modules.Controllers.Modern.Types.Behavior.Conditions
{
    internal class BarcodeCondition : BehaviorConditionBase
    {
        public BarcodeCondition(string displayName, BehaviorActionBase action, INiceLogger logger) : base(displayName, action, logger) { }

        public override bool Start()
        {
            // when barcode received.
            return true;
        }

        public override void Stop()
        {
            // noop
        }
    }
}
