/*
 * A key command that empties the input instead of inserting a character, following the same target
 * rules as the backspace command: no target means simulated keystrokes, a disabled target is
 * skipped, and an IVirtualKeyboardInjectable is handled before a TextBox.
 */
using System.Windows.Controls;

using Lorvalor.Platform.LorvalorKiosk.WindowsInput.Native;
using Lorvalor.Platform.Modules.IO.Keyboard.Interfaces;
using Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Key;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands
{
    public class ClearPressedCommand : KeyPressedCommand
    {
        #region Constructors

        public ClearPressedCommand(KeyViewModel keyViewModel) : base(keyViewModel)
        {
        }

        #endregion

        #region Methods

        protected override bool InsertChar()
        {
            DoClear();
            // Returning true makes the base Execute drop any pending letter modifier.
            return true;
        }

        private void DoClear()
        {
            var targetElement = GetTargetElement(_keyViewModel.KeyboardViewModel);

            if (targetElement == null)
            {
                // Ctrl+A must come first, so that the following Delete removes the whole selection
                // rather than one character.
                KeyboardViewModel._keyboardSimulator.ModifiedKeyStroke(VirtualKeyCode.CONTROL, VirtualKeyCode.VK_A);
                KeyboardViewModel._keyboardSimulator.KeyPress(VirtualKeyCode.DELETE);
            }

            else
            {
                if (!targetElement.IsEnabled) return;

                if (targetElement is IVirtualKeyboardInjectable)
                {
                    (targetElement as IVirtualKeyboardInjectable).DoClear();
                    return;
                }

                if (targetElement is TextBox)
                {
                    (targetElement as TextBox).Clear();
                }
            }
        }
        #endregion
    }
}
