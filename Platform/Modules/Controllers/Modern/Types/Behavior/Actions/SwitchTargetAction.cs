/*
 * Switches a display to a target by sending a SwitchTargetEvent, optionally naming the target
 * being switched away from. An argument of the form "source=>target" is split once, at
 * construction, and both names are resolved against the display on each Invoke.
 */
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Modules.Events;
using Lorvalor.Platform.Modules.Events.Events;
using System;

namespace Lorvalor.Platform.Modules.Controllers.Modern.Types.Behavior.Actions
{
    internal class SwitchTargetAction : BehaviorActionBase
    {
        private const string ARROW = "=>";
        private readonly string _displayName;
        private readonly string _sourceTargetName;
        private readonly string _targetName;
        private readonly INiceLogger _logger;

        public SwitchTargetAction(string displayName, string targetName, INiceLogger logger)
        {
            _displayName = displayName;
            _targetName = targetName;
            _logger = logger;
            // Only the first arrow splits the text, so "a=>b=>c" gives the source "a" and the
            // target "b=>c". The pieces are not trimmed, so "a => b" keeps its spaces.
            var arrowIndex = targetName.IndexOf(ARROW, StringComparison.InvariantCulture);
            if (arrowIndex >= 0)
            {
                _sourceTargetName = targetName.Substring(0, arrowIndex);
                _targetName = targetName.Substring(arrowIndex + ARROW.Length);
            }
        }

        internal override void Invoke(params object[] parameters)
        {
            var targetName = ScreenTarget.GetSystemTargetName(_displayName, _targetName);
            string sourceTargetName = null;
            // Without an arrow the source stays null, and null is sent in the event.
            if (_sourceTargetName != null)
            {
                sourceTargetName = ScreenTarget.GetSystemTargetName(_displayName, _sourceTargetName);
            }
            _logger?.Debug(this, $"{nameof(Invoke)}");
            EventBus.Instance.SendEvent("SwitchTargetAction", "SwitchTargetAction", "1.0.0.0", new SwitchTargetEvent(sourceTargetName, targetName));
        }
    }
}
