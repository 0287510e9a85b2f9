/*
 * Turns a behavior setting into a condition that owns its action. The action is built first, so an
 * unsupported action type throws before the condition type is examined. The display name passed to
 * the condition is only trimmed, while the action receives it lowercased as well. The condition
 * type decides which class is built, and an unknown type throws NotSupportedException.
 */
using System;
using Lorvalor.Platform.Common;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Configuration.Types.Behavior;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.Modules.Controllers.Modern.Types.Behavior.Actions;


namespace Lorvalor.Platform.Modules.Controllers.Modern.Types.Behavior.Conditions
{
    internal static class BehaviorConditionHelper
    {
        /// <summary>
        /// Seconds of inactivity used when the timeout argument is not a valid integer.
        /// </summary>
        private const int DEFAULT_INACTIVITY_TIMEOUT = 120;

        public static BehaviorConditionBase FromSettings([NotNull] BehaviorSettings settings, [CanBeNull] INiceLogger logger)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));
            // This also throws for a null action argument or an unknown action type.
            var action = BehaviorActionHelper.FromSettings(settings, logger);
            var displayName = settings.Action.Display?.Trim();
            switch (settings.Condition.Type)
            {
                // A display that is plugged in is there when the application starts.
                case ConditionType.DisplayPlugged:
                case ConditionType.ApplicationStart:
                    return new ApplicationStartCondition(displayName, action, logger);
                case ConditionType.Barcode:
                    return new BarcodeCondition(displayName, action, logger);
                case ConditionType.InactivityFinished:
                    return new InactivityFinishedCondition(displayName, action, logger);
                case ConditionType.InactivityTimeout:
                    // A missing or non-numeric argument falls back to the default: "abc" gives
                    // 120, while "300" gives 300 seconds.
                    if (!int.TryParse(settings.Condition.Argument, out var timeout))
                    {
                        timeout = DEFAULT_INACTIVITY_TIMEOUT;
                    }
                    return new InactivityTimeoutCondition(displayName, timeout, action, logger);
                default:
                    throw new NotSupportedException(settings.Condition.Type.ToString());
            }
        }
    }
}
