/*
 * Runs its action when the system becomes active again. Start creates a SlimSystemActiveChecker
 * and subscribes to GotActive, whose handler calls the base TryInvokeAction. Stop unsubscribes,
 * disposes the checker and clears the field, so the condition can be started again later.
 */
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Common.Shared.SystemIdleChecker;
using Lorvalor.Platform.Modules.Controllers.Modern.Types.Behavior.Actions;

namespace Lorvalor.Platform.Modules.Controllers.Modern.Types.Behavior.Conditions
{
    internal class InactivityFinishedCondition : BehaviorConditionBase
    {
        /// <summary>
        /// Null while stopped. A non-null value marks the condition as started.
        /// </summary>
        private SlimSystemActiveChecker _activeChecker;

        public InactivityFinishedCondition(string displayName, BehaviorActionBase action, INiceLogger logger) : base(displayName, action, logger)
        {
        }

        public override bool Start()
        {
            // Calling Start twice without Stop throws instead of creating a second checker.
            if (_activeChecker != null)
            {
                throw new System.Exception("Already started.");
            }
            _activeChecker = new SlimSystemActiveChecker();
            _activeChecker.GotActive += ActiveCheckerOnGotActive;
            return true;
        }

        public override void Stop()
        {
            if (_activeChecker != null)
            {
                // Unsubscribing before disposal keeps the handler from running against a disposed
                // checker.
                _activeChecker.GotActive -= ActiveCheckerOnGotActive;
                _activeChecker.Dispose();
                _activeChecker = null;
            }
        }

        private void ActiveCheckerOnGotActive(object sender, System.EventArgs eventArgs)
        {
            TryInvokeAction();
        }
    }
}
