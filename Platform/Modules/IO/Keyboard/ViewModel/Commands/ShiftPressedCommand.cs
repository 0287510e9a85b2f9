/*
 * Toggles the keyboard's IsShiftLock flag and can always execute. KeyPressedCommand.Execute clears
 * IsShiftLock after each character, so Shift lasts for one key, and pressing Shift twice before
 * typing cancels it.
 */
using System;
using System.Windows.Input;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands
{
    internal class ShiftPressedCommand : ICommand
    {
        private readonly KeyboardViewModel _keyboardViewModel;

        public event EventHandler CanExecuteChanged;

        public ShiftPressedCommand(KeyboardViewModel keyboardViewModel)
        {
            _keyboardViewModel = keyboardViewModel;
        }

        public void Execute(object parameter)
        {
            _keyboardViewModel.IsShiftLock = !_keyboardViewModel.IsShiftLock;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        protected virtual void OnCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
