/*
 * Builds the runnable action for a behavior setting. BehaviorActionBase gives every action one
 * Invoke entry point with loose parameters, and BehaviorActionHelper maps the configured action
 * type to a concrete action class. Before the constructor is called, the display name is
 * lowercased and trimmed and the argument is trimmed. An unrecognised type throws
 * NotSupportedException carrying the type's name.
 */
using System;
using Lorvalor.Platform.Common;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Configuration.Types.Behavior;
using Lorvalor.Platform.Configuration.Types.Settings;

namespace Lorvalor.Platform.Modules.Controllers.Modern.Types.Behavior.Actions
{
    internal abstract class BehaviorActionBase
    {
        internal abstract void Invoke(params object[] parameters);
    }

    internal static class BehaviorActionHelper
    {
        public static BehaviorActionBase FromSettings(BehaviorSettings settings, INiceLogger logger)
        {
            // The display is read with ?., so a missing display reaches the target actions as null
            // rather than failing here.
            switch (settings.Action.Type)
            {
                // Playing a target on a display switches the display to it.
                case ActionType.Play:
                case ActionType.SwitchTarget:
                    return new SwitchTargetAction(settings.Action.Display?.ToLowerInvariant().Trim(), settings.Action.Argument.Trim(), logger);
                case ActionType.HideTarget:
                    return new HideTargetAction(settings.Action.Display?.ToLowerInvariant().Trim(), settings.Action.Argument.Trim(), logger);
                case ActionType.ShowTarget:
                    return new ShowTargetAction(settings.Action.Display?.ToLowerInvariant().Trim(), settings.Action.Argument.Trim(), logger);
                case ActionType.ShowBlock:
                    // Block actions are built from the argument alone, with no display.
                    return new ShowBlockAction(settings.Action.Argument.Trim(), logger);
                case ActionType.HideBlock:
                    return new HideBlockAction(settings.Action.Argument.Trim(), logger);
                default:
                    throw new NotSupportedException(settings.Action.Type.ToString());
            }
        }
    }
}
