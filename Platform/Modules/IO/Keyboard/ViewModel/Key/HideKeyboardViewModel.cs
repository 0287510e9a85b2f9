/*
 * A key built without a KeyAssignment whose press runs HideKeyboardCommand, which sends the event
 * asking for the keyboard to be hidden.
 */
namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Key
{
    public class HideKeyboardViewModel : KeyViewModel
    {
        public HideKeyboardViewModel(KeyboardViewModel keyboardViewModel)
            : base(keyboardViewModel)
        {
            PressedCommand = new Commands.HideKeyboardCommand(keyboardViewModel);
        }
    }
}
