/*
 * A character key built from KeyAssignment with code point 0x0020, a space. It keeps the
 * KeyPressedCommand that the base constructor creates, so a pending letter modifier applies to it
 * too.
 */
using Lorvalor.Platform.Modules.IO.Keyboard.Model;
using Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Key
{
    [System.ComponentModel.ImmutableObject(true)]
    internal class SpaceKeyViewModel : KeyViewModel
    {
        public SpaceKeyViewModel(KeyboardViewModel keyboardViewModel) : base(keyboardViewModel, new KeyAssignment(0x0020))
        {
        }
    }
}
