using Lorvalor.Platform.Configuration.Types.Behavior;

namespace Lorvalor.Platform.Configuration.Types.Settings
{
    /// <summary>
    /// A behaviour rule: when the condition happens, the action is done.
    /// </summary>
    public class BehaviorSettings
    {
        public BehaviorSettings(BehaviorCondition condition, BehaviorAction action)
        {
            Condition = condition;
            Action = action;
        }

        public BehaviorCondition Condition { get; }

        public BehaviorAction Action { get; }
    }

    public class BehaviorCondition
    {
        public BehaviorCondition(ConditionType type, string argument)
        {
            Type = type;
            Argument = argument;
        }

        public ConditionType Type { get; }

        public string Argument { get; }
    }

    public class BehaviorAction
    {
        public BehaviorAction(ActionType type, string argument, string display)
        {
            Type = type;
            Argument = argument;
            Display = display;
        }

        public ActionType Type { get; }

        /// <summary>
        /// What the action works on, for example the target name.
        /// </summary>
        public string Argument { get; }

        /// <summary>
        /// Display the action is done on.
        /// </summary>
        public string Display { get; }
    }
}
