/*
 * Wraps an Action as an ICommand: Execute runs it, CanExecute is true whenever an action was
 * given, and this class never raises CanExecuteChanged.
 */
using System;
using System.Windows.Input;

namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.Model
{
    public class ActionCommand : ICommand
    {
        private readonly Action _callback;

        public event EventHandler CanExecuteChanged;

        public ActionCommand(Action callback)
        {
            _callback = callback;
        }

        public void Execute(object parameter) => _callback?.Invoke();

        public bool CanExecute(object parameter) => _callback != null;
    }
}
