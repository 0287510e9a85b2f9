/*
 * A special key showing the given text whose press runs EnterPressedCommand, which submits to the
 * target instead of inserting a character.
 */
using Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Key
{
    [System.ComponentModel.ImmutableObject(true)]
    internal class EnterKeyViewModel : SpecialKeyViewModel
    {
        public EnterKeyViewModel(string text, KeyboardViewModel keyboardViewModel)
            : base(text, keyboardViewModel)
        {
            PressedCommand = new EnterPressedCommand(this);
        }
    }
}
