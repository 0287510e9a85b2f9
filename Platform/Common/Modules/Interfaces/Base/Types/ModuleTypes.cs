namespace Lorvalor.Platform.Modules.Interfaces.Base.Types
{
    /// <summary>
    /// Life-cycle state of a module.
    /// </summary>
    public enum ModuleState
    {
        Unloaded,
        Initial,
        Loading,
        Loaded,
        ReadyToRun,
        Running
    }

    /// <summary>
    /// Result of initialising a module or applying new settings to it.
    /// </summary>
    public enum InitResult
    {
        Success,
        Failed
    }

    /// <summary>
    /// A module's state changed from <see cref="OldState"/> to <see cref="NewState"/>.
    /// </summary>
    public class StateChange
    {
        public StateChange(ModuleState oldState, ModuleState newState)
        {
            OldState = oldState;
            NewState = newState;
        }

        public ModuleState OldState { get; }

        public ModuleState NewState { get; }
    }
}
