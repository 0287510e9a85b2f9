namespace Lorvalor.Platform.Modules.Events.Events
{
    /// <summary>
    /// Shows or hides the template regions of the given name.
    /// </summary>
    public class TemplateRegionVisibilityEvent : BaseEvent
    {
        public TemplateRegionVisibilityEvent(string blockName, bool isVisible)
        {
            BlockName = blockName;
            IsVisible = isVisible;
        }

        public string BlockName { get; }

        public bool IsVisible { get; }
    }
}
