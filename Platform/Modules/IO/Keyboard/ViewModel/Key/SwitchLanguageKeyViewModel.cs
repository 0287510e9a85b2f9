/*
 * A special key showing the given text whose press switches to the next keyboard language; it is
 * disabled while at most one language exists.
 */
using Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Key
{
    [System.ComponentModel.ImmutableObject(true)]
    internal class SwitchLanguageKeyViewModel : SpecialKeyViewModel
    {
        public SwitchLanguageKeyViewModel(string text, KeyboardViewModel keyboardViewModel)
            : base(text, keyboardViewModel)
        {
            PressedCommand = new SwitchLanguageCommand(keyboardViewModel);
        }
    }
}
