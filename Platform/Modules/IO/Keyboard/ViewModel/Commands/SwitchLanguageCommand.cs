/*
 * Advances the keyboard to its next language and is enabled only while more than one language is
 * available. It listens to the view model's PropertyChanged and raises CanExecuteChanged when
 * Languages changes, so a bound key re-queries its enabled state.
 */
using System;

using System.Windows.Input;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands
{
    internal class SwitchLanguageCommand : ICommand
    {
        private readonly KeyboardViewModel _keyboardViewModel;

        public event EventHandler CanExecuteChanged;


        public SwitchLanguageCommand(KeyboardViewModel keyboardViewModel)
        {
            _keyboardViewModel = keyboardViewModel;
            _keyboardViewModel.PropertyChanged += (s, e) => {
                if(e.PropertyName != "Languages")
                {
                    return;
                }
                OnCanExecuteChanged();
            };
        }

        public void Execute(object parameter)
        {
            _keyboardViewModel.SwitchToNextLanguage();
        }

        public bool CanExecute(object parameter)
        {
            // A null Languages array makes the lifted comparison false, so null or a single entry
            // disables the key, while two entries enable it.
            return _keyboardViewModel.Languages?.Length > 1;
        }

        protected virtual void OnCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
