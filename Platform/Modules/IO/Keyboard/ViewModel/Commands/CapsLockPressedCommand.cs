/*
 * Toggles the keyboard's IsCapsLock flag each time it runs and can always execute. It is not a
 * KeyPressedCommand, so unlike character keys, pressing it leaves IsShiftLock and any pending
 * letter modifier as they are.
 */
using System;
using System.Windows.Input;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands
{
    internal class CapsLockPressedCommand : ICommand
    {
        private readonly KeyboardViewModel _keyboardViewModel;

        public event EventHandler CanExecuteChanged;

        public CapsLockPressedCommand(KeyboardViewModel keyboardViewModel)
        {
            _keyboardViewModel = keyboardViewModel;
        }

        public void Execute(object parameter)
        {
            _keyboardViewModel.IsCapsLock = !_keyboardViewModel.IsCapsLock;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        protected virtual void OnCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
