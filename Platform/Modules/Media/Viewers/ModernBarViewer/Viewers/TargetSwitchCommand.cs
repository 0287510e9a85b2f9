namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.Viewers
{
    using System;
    using System.Windows.Input;
    using Events;
    using Events.Events;

    /// <summary>
    /// Comand spoustici switch targetu.
    /// </summary>
    internal class TargetSwitchCommand : ICommand
    {
        private readonly string _handicapTarget;

        /// <summary>
        /// <see cref="ICommand.CanExecuteChanged"/>
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="handicapTarget">Target handikepu.</param>
        public TargetSwitchCommand(string handicapTarget)
        {
            _handicapTarget = handicapTarget;
        }

        /// <summary>
        /// <see cref="ICommand.Execute"/>
        /// </summary>
        public void Execute(object parameter)
        {
            const string name = nameof(TargetSwitchCommand);
            // The sender name doubles as the source name, with a fixed version string.
            EventBus.Instance.SendEvent(name, name, "1.0.0.0", new SwitchTargetEvent(_handicapTarget));
        }

        /// <summary>
        /// <see cref="ICommand.CanExecute"/>
        /// </summary>
        public bool CanExecute(object parameter)
        {
            // The command is disabled when no target is configured, so the handicap button cannot
            // send an empty switch.
            return !string.IsNullOrWhiteSpace(_handicapTarget);
        }

        /// <summary>
        /// Metoda vyvolavajici <see cref="CanExecuteChanged"/>.
        /// </summary>
        protected virtual void OnCanExecuteChanged()
        {
            // Nothing here calls this; the target is readonly, so CanExecute never changes during
            // the command's lifetime.
            CanExecuteChanged?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
