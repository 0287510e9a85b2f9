namespace Lorvalor.Platform.Configuration.Types.Behavior
{
    /// <summary>
    /// What triggers a behaviour rule.
    /// </summary>
    public enum ConditionType
    {
        ApplicationStart,
        /// <summary>
        /// A display is connected; a display that is there when the application starts counts.
        /// </summary>
        DisplayPlugged,
        /// <summary>
        /// No input for the number of seconds given as the argument.
        /// </summary>
        InactivityTimeout,
        InactivityFinished,
        Barcode
    }

    /// <summary>
    /// What a behaviour rule does.
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// Plays the target on the display.
        /// </summary>
        Play,
        SwitchTarget,
        ShowTarget,
        HideTarget,
        /// <summary>
        /// Shows the template regions named by the argument.
        /// </summary>
        ShowBlock,
        /// <summary>
        /// Hides the template regions named by the argument.
        /// </summary>
        HideBlock
    }
}
