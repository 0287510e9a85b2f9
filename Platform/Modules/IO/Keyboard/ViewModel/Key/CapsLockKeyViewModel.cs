/*
 * A special key showing the given text whose press toggles Caps Lock. Its command takes the
 * keyboard view model directly, since it changes only keyboard-wide state.
 */
using Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Key
{
    [System.ComponentModel.ImmutableObject(true)]
    internal class CapsLockKeyViewModel : SpecialKeyViewModel
    {
        public CapsLockKeyViewModel(string text, KeyboardViewModel keyboardViewModel)
            : base(text, keyboardViewModel)
        {
            PressedCommand = new CapsLockPressedCommand(keyboardViewModel);
        }
    }
}
