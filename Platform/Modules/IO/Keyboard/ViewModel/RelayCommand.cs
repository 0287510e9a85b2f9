using System;
using System.Windows.Input;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel
{
    /// <summary>
    /// Command implementation that invokes a specified action in delegate form.
    /// </summary>
    public class RelayCommand : ICommand
    {
        /// <summary>
        /// The action to be invoked.
        /// </summary>
        private readonly Action<object> _execute;
        /// <summary>
        /// The function to delegate the decision about the command execution possibility.
        /// </summary>
        private readonly Predicate<object> _canExecute;

        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand"/> class.
        /// </summary>
        /// <param name="execute">The action to be invoked.</param>
        public RelayCommand(Action<object> execute) : this(execute, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand"/> class.
        /// </summary>
        /// <param name="execute">The action to be invoked.</param>
        /// <param name="canExecute">The function to delegate the decision about the command execution possibility.</param>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // A null action is rejected here so that Execute never has to check it; a null
            // canExecute is allowed and means always executable.
            if (execute == null)
            {
                throw new ArgumentNullException(nameof(execute));
            }
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Invoked to check whether the command can be executed.
        /// </summary>
        /// <param name="parameter">Commands parameter binding.</param>
        /// <returns><c>True</c> if the command can be executed with a specific parameter, then <c>false</c>.</returns>
        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter) => _canExecute?.Invoke(parameter) ?? true;

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // The handler is forwarded to CommandManager.RequerySuggested, so WPF re-queries
            // CanExecute on its own input and focus changes and this class never raises the event
            // itself.
            add => CommandManager.RequerySuggested += value;
            // Removal has to target the same static event that add used, or the handler stays
            // attached to CommandManager.
            remove => CommandManager.RequerySuggested -= value;
        }

        /// <summary>
        /// Invoked to execute the command.
        /// </summary>
        /// <param name="parameter">Commands parameter binding.</param>
        public void Execute(object parameter) => _execute(parameter);
    }
}
