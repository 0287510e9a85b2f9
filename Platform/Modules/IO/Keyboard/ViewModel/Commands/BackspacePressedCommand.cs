/*
 * A key command that deletes one character instead of inserting one. With no target it simulates a
 * Back key press through the static keyboard simulator, and with a disabled target it does
 * nothing. Otherwise it asks an IVirtualKeyboardInjectable target, or failing that a TextBox, to
 * delete, and leaves any other element type untouched.
 */
using System.Windows.Controls;

using Lorvalor.Platform.LorvalorKiosk.WindowsInput.Native;
using Lorvalor.Platform.Modules.IO.Keyboard.Interfaces;
using Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Key;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands
{
    public class BackspacePressedCommand : KeyPressedCommand
    {
        #region Constructors

        public BackspacePressedCommand(KeyViewModel keyViewModel) : base(keyViewModel)
        {
        }

        #endregion

        #region Methods

        protected override bool InsertChar()
        {
            DoBackspace();
            // Returning true lets the base Execute clear any pending letter modifier after the
            // deletion.
            return true;
        }

        private void DoBackspace()
        {
            var targetElement = GetTargetElement(_keyViewModel.KeyboardViewModel);

            if (targetElement == null)
            {
                KeyboardViewModel._keyboardSimulator.KeyPress(VirtualKeyCode.BACK);
            }

            else
            {
                if (!targetElement.IsEnabled) return;

                if (targetElement is IVirtualKeyboardInjectable)
                {
                    (targetElement as IVirtualKeyboardInjectable).DoBackspace();
                    return;
                }

                if (targetElement is TextBox)
                {
                    (targetElement as TextBox).DoBackspace();
                }
            }
        }

        #endregion
    }
}
