/*
 * Hides the on-screen keyboard by sending a ShowKeyboardEvent carrying false over the shared
 * EventBus, with EventEndpoints.Console, EventEndpoints.Kiosk and the ShowKeyboard action. It can
 * always execute, and the hiding itself is left to whatever handles that event.
 */
using System;
using System.Windows.Input;

using Lorvalor.Platform.Modules.Events;
using Lorvalor.Platform.Modules.Events.Events;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands
{
    public class HideKeyboardCommand : ICommand
    {
        #region Members

        private readonly KeyboardViewModel _keyboardViewModel;

        #endregion

        #region Constructors

        public HideKeyboardCommand(KeyboardViewModel keyboardViewModel)
        {
            _keyboardViewModel = keyboardViewModel;
        }

        #endregion

        #region Methods

        public void Execute(object parameter)
        {
            EventBus.Instance.SendEvent(EventEndpoints.Console, EventEndpoints.Kiosk, EventActions.ShowKeyboard, new ShowKeyboardEvent(false));
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Invokes <see cref="CanExecuteChanged"/> event.
        /// </summary>
        protected virtual void OnCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        #endregion

    }
}
