/*
 * A key command that submits input: with no target it simulates a Return key press, and with a
 * disabled target it does nothing.
 */
using System.Windows.Controls;
using Lorvalor.Platform.LorvalorKiosk.WindowsInput.Native;
using Lorvalor.Platform.Modules.IO.Keyboard.Interfaces;
using Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Key;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands
{
    public class EnterPressedCommand : KeyPressedCommand
    {
        #region Constructors

        public EnterPressedCommand(KeyViewModel keyViewModel) : base(keyViewModel)
        {
        }

        #endregion

        #region Methods

        protected override bool InsertChar()
        {
            DoEnter();
            return true;
        }

        private void DoEnter()
        {
            var targetElement = GetTargetElement(_keyViewModel.KeyboardViewModel);

            if (targetElement == null)
            {
                KeyboardViewModel._keyboardSimulator.KeyPress(VirtualKeyCode.RETURN);
            }

            else
            {
                if (!targetElement.IsEnabled) return;

                // The checks run in this order. An IVirtualKeyboardInjectable handles Enter
                // itself. A focused WPF Button has its Command executed with a null parameter. A
                // TextBox gets a simulated Return key press, after GetTargetElement has already
                // requested keyboard focus for it. Any other element gets nothing.
                if (targetElement is IVirtualKeyboardInjectable)
                {
                    (targetElement as IVirtualKeyboardInjectable).DoEnter();
                    return;
                }

                if (targetElement is Button)
                {
                    (targetElement as Button).Command?.Execute(null);
                    return;
                }

                if (targetElement is TextBox)
                {
                    KeyboardViewModel._keyboardSimulator.KeyPress(VirtualKeyCode.RETURN);
                }
            }
        }
        #endregion
    }
}
