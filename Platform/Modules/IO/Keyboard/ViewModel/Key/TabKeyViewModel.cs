/*
 * A special key showing the given text whose press runs TabPressedCommand, which moves focus
 * forward, or backward when Shift is on.
 */
using Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Key
{
    [System.ComponentModel.ImmutableObject(true)]
    internal class TabKeyViewModel : SpecialKeyViewModel
    {
        public TabKeyViewModel(string text, KeyboardViewModel keyboardViewModel)
            : base(text, keyboardViewModel)
        {
            PressedCommand = new TabPressedCommand(this);
        }
    }
}
