namespace Lorvalor.Platform.Modules.Events.Events
{
    /// <summary>
    /// Switches a display to the target; with a source, only while the source target runs.
    /// </summary>
    public class SwitchTargetEvent : BaseEvent
    {
        public SwitchTargetEvent(string target)
            : this(null, target)
        {
        }

        public SwitchTargetEvent(string source, string target)
        {
            Source = source;
            Target = target;
        }

        public string Source { get; }

        public string Target { get; }
    }
}
