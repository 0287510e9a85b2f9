/*
 * Runs its action once the system has been idle for a set number of seconds. Start creates a
 * SlimSystemIdleChecker with that span and subscribes to GotIdle, and Stop unsubscribes, disposes
 * and clears it. Start must not be called again until Stop has been called, or it throws.
 */
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Common.Shared.SystemIdleChecker;
using Lorvalor.Platform.Modules.Controllers.Modern.Types.Behavior.Actions;
using System;

namespace Lorvalor.Platform.Modules.Controllers.Modern.Types.Behavior.Conditions
{
    internal class InactivityTimeoutCondition : BehaviorConditionBase
    {
        private SlimSystemIdleChecker _idleChecker;
        /// <summary>
        /// Seconds, as supplied by BehaviorConditionHelper, where it defaults to 120.
        /// </summary>
        private readonly int _timeout;

        public InactivityTimeoutCondition(string displayName, int timeout, BehaviorActionBase action, INiceLogger logger) : base(displayName, action, logger)
        {
            _timeout = timeout;
        }

        public override bool Start()
        {
            if (_idleChecker != null)
            {
                throw new System.Exception("Already started.");
            }
            // The integer is read as seconds, so a timeout of 120 waits for two minutes of
            // idleness.
            _idleChecker = new SlimSystemIdleChecker(TimeSpan.FromSeconds(_timeout));
            _idleChecker.GotIdle += IdleCheckerOnGotIdle;
            return true;
        }

        public override void Stop()
        {
            if (_idleChecker != null)
            {
                _idleChecker.GotIdle -= IdleCheckerOnGotIdle;
                // Clearing the field after disposal lets a later Start pass its already-started
                // check.
                _idleChecker.Dispose();
                _idleChecker = null;
            }
        }

        private void IdleCheckerOnGotIdle(object sender, System.EventArgs eventArgs)
        {
            TryInvokeAction();
        }
    }
}
