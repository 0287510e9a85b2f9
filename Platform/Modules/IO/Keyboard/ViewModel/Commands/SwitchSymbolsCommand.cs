/*
 * Flips the keyboard's SymbolsVisible flag on each press, then passes the new value to an optional
 * callback, which SwitchSymbolsViewModel uses to relabel its key. The command can always execute.
 */
using System;
using System.Windows.Input;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands
{
    public class SwitchSymbolsCommand : ICommand
    {
        #region Members

        private readonly KeyboardViewModel _keyboardViewModel;

        private readonly Action<bool> _switchCallback;

        public event EventHandler CanExecuteChanged;
        #endregion

        #region Constructors

        public SwitchSymbolsCommand(KeyboardViewModel keyboardViewModel, Action<bool> switchCallback)
        {
            _keyboardViewModel = keyboardViewModel;
            _switchCallback = switchCallback;
        }

        #endregion

        #region Methods

        public void Execute(object parameter)
        {
            // The flag is flipped before the callback runs, so the callback receives the state
            // after the press, not before it.
            _keyboardViewModel.SymbolsVisible = !_keyboardViewModel.SymbolsVisible;
            _switchCallback?.Invoke(_keyboardViewModel.SymbolsVisible);
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Invokes <see cref="CanExecuteChanged"/> event.
        /// </summary>
        protected virtual void OnCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        #endregion

    }
}
