namespace Lorvalor.Platform.Modules.Events
{
    /// <summary>
    /// Who sends an event, and to whom.
    /// </summary>
    public static class EventEndpoints
    {
        public const string Console = "Console";
        public const string Kiosk = "Kiosk";
    }

    /// <summary>
    /// What an event asks for.
    /// </summary>
    public static class EventActions
    {
        public const string ShowKeyboard = "ShowKeyboard";
    }
}
