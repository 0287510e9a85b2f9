/*
 * A special key showing the given text whose press runs ClearPressedCommand, which empties the
 * target instead of inserting a character.
 */
using Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Key
{
    [System.ComponentModel.ImmutableObject(true)]
    internal class ClearKeyViewModel : SpecialKeyViewModel
    {
        public ClearKeyViewModel(string text, KeyboardViewModel keyboardViewModel)
            : base(text, keyboardViewModel)
        {
            PressedCommand = new ClearPressedCommand(this);
        }
    }
}
