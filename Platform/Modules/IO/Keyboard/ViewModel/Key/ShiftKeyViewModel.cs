/*
 * A special key showing the given text whose press toggles the keyboard's one-key Shift state
 * through ShiftPressedCommand.
 */
using Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Key
{
    [System.ComponentModel.ImmutableObject(true)]
    internal class ShiftKeyViewModel : SpecialKeyViewModel
    {
        public ShiftKeyViewModel(string text, KeyboardViewModel keyboardViewModel)
            : base(text, keyboardViewModel)
        {
            PressedCommand = new ShiftPressedCommand(keyboardViewModel);
        }
    }
}
