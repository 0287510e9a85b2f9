/*
 * Built by BehaviorActionHelper.FromSettings from a ShowBlock setting, with the argument trimmed
 * but its case kept. Invoke ignores any parameters and posts the same show to the shared EventBus
 * singleton each time it runs, mirroring HideBlockAction.
 */
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Modules.Events;
using Lorvalor.Platform.Modules.Events.Events;

namespace Lorvalor.Platform.Modules.Controllers.Modern.Types.Behavior.Actions
{
    /// <summary>
    /// Sends a region visibility event with true for the named block.
    /// </summary>
    internal class ShowBlockAction : BehaviorActionBase
    {
        private readonly string _blockName;
        private readonly INiceLogger _logger;

        public ShowBlockAction(string blockName, INiceLogger logger)
        {
            _blockName = blockName;
            _logger = logger;
        }

        internal override void Invoke(params object[] parameters)
        {
            // With no logger, logging is skipped and the event still goes out.
            _logger?.Debug(this, $"{nameof(Invoke)} ({_blockName})");
            EventBus.Instance.SendEvent(new TemplateRegionVisibilityEvent(_blockName, true));
        }
    }
}
