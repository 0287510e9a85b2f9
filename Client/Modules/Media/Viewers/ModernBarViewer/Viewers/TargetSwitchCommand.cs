/*
 * Command that requests a content switch to a fixed target by sending a SwitchContentEvent through
 * the EventBus; it can execute only when the target is not null or whitespace.
 */
using System;
using System.Windows.Input;
using Lorvalor.Client.Modules.Events;
using Lorvalor.Client.Modules.Events.Events;

namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.Viewers
{
    internal class TargetSwitchCommand : ICommand
    {
        private readonly string _handicapTarget;

        public event EventHandler CanExecuteChanged;

        public TargetSwitchCommand(string handicapTarget)
        {
            _handicapTarget = handicapTarget;
        }

        /// <summary>
        /// The parameter is ignored, and Execute does not check CanExecute itself.
        /// </summary>
        public void Execute(object parameter)
        {
            EventBus.Instance.SendEvent<SwitchContentEvent>(nameof(TargetSwitchCommand), nameof(TargetSwitchCommand),
                "1.0.0.0", new SwitchContentEvent(_handicapTarget));
        }

        /// <summary>
        /// The target is readonly, so this result never changes for an instance.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return !string.IsNullOrWhiteSpace(_handicapTarget);
        }

        protected virtual void OnCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
