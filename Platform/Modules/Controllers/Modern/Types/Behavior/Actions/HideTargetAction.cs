/*
 * Hides a target on a display by sending a ShowTargetEvent over the shared EventBus with
 * visibility false and no location or size.
 */
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Modules.Events;
using Lorvalor.Platform.Modules.Events.Events;

namespace Lorvalor.Platform.Modules.Controllers.Modern.Types.Behavior.Actions
{
    internal class HideTargetAction : BehaviorActionBase
    {
        private readonly string _displayName;
        private readonly string _targetName;
        private readonly INiceLogger _logger;

        public HideTargetAction(string displayName, string targetName, INiceLogger logger)
        {
            _displayName = displayName;
            _targetName = targetName;
            _logger = logger;
        }

        internal override void Invoke(params object[] parameters)
        {
            // The system-wide name is built from display and target on each call; construction
            // only stores the raw parts.
            var targetName = ScreenTarget.GetSystemTargetName(_displayName, _targetName);
            _logger?.Debug(this, $"{nameof(Invoke)} ({targetName})");
            // It reuses the ShowTargetAction sender name and event type; false distinguishes
            // hiding from ShowTargetAction's true.
            EventBus.Instance.SendEvent("ShowTargetAction", "ShowTargetAction", "1.0.0.0", new ShowTargetEvent(targetName, false, null, null));
        }
    }
}
