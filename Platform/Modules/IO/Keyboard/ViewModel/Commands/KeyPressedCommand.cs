/*
 * Turns a key press into text for the current target. Execute calls the virtual InsertChar, which
 * reads the key's code point for the current Shift and Caps Lock state. It either stores that code
 * point as a pending letter modifier or combines it with the modifier already pending. It then
 * delivers the result to an IVirtualKeyboardInjectable, to a TextBox or, with no target, to the
 * static keyboard simulator. Execute then always clears Shift, and clears the modifier only when
 * InsertChar returns true. The static accent tables also feed KeyViewModel.GenerateExtraChars, and
 * subclasses reuse GetTargetElement and GetFocusedElement.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Lorvalor.Platform.LorvalorKiosk.WindowsInput.Native;
using Lorvalor.Platform.Modules.IO.Keyboard.Interfaces;
using Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Key;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands
{
    /// <summary>
    /// The command created for keys built from a KeyAssignment; special-key subclasses override
    /// InsertChar and keep the reset logic in Execute.
    /// </summary>
    public class KeyPressedCommand : ICommand
    {
        #region Members

        /// <summary>
        /// The pressed key; it supplies the code point and, through its KeyboardViewModel, the
        /// shared Shift, Caps Lock and letter modifier state.
        /// </summary>
        protected readonly KeyViewModel _keyViewModel;

        public event EventHandler CanExecuteChanged;
        #endregion

        #region Constructors

        public KeyPressedCommand(KeyViewModel keyViewModel)
        {
            _keyViewModel = keyViewModel;
        }

        #endregion

        #region Methods

        public void Execute(object parameter)
        {
            var isToResetModifiers = InsertChar();
            // Shift is cleared after every press, whatever InsertChar returned, so it acts for one
            // key only. InsertChar must run first because it reads IsShiftLock.
            _keyViewModel.KeyboardViewModel.IsShiftLock = false;

            // The modifier survives when InsertChar returns false, as when a modifier key was just
            // stored or the target was disabled, so it can still apply to the next letter.
            if (isToResetModifiers)
            {
                if (_keyViewModel.KeyboardViewModel.LetterModifier != '\0')
                {
                    _keyViewModel.KeyboardViewModel.LetterModifier = '\0';
                }
            }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Applies diaeresis modifier to inputted letter if possible.
        /// </summary>
        /// <param name="letter"></param>
        /// <returns>Modified letter.</returns>
        internal static char ApplyDiaeresisModifier(char letter)
        {
            // Maps a vowel or y to its diaeresis form, for example 'o' to 'ö' and 'Y' to 'Ÿ'; any
            // other character, including letters that already carry an accent, yields '\0'.
            switch (letter)
            {
                case 'a':
                    return 'ä';
                case 'e':
                    return 'ë';
                case 'i':
                    return 'ï';
                case 'o':
                    return 'ö';
                case 'u':
                    return 'ü';
                case 'y':
                    return 'ÿ';
                case 'A':
                    return 'Ä';
                case 'E':
                    return 'Ë';
                case 'I':
                    return 'Ï';
                case 'O':
                    return 'Ö';
                case 'U':
                    return 'Ü';
                case 'Y':
                    return 'Ÿ';
                default:
                    // '\0' is the no-mapping signal that ApplyLetterModifier and
                    // GenerateExtraChars test for.
                    return (char) 0;
            }
        }

        /// <summary>
        /// Applies ring above modifier to the give letter.
        /// </summary>
        /// <param name="letter"></param>
        /// <returns></returns>
        internal static char ApplyRingAboveModifier(char letter)
        {
            // Only a, u and their capitals have a ring form here; 'u' gives 'ů' and anything else
            // gives '\0'.
            switch (letter)
            {
                case 'a':
                    return 'å';
                case 'u':
                    return 'ů';
                case 'A':
                    return 'Å';
                case 'U':
                    return 'Ů';
                default:
                    return (char) 0;
            }
        }

        /// <summary>
        /// Applies acute accent modifier to inputted letter if possible.
        /// </summary>
        /// <param name="letter">Letter to modify.</param>
        /// <returns>Modified letter.</returns>
        internal static char ApplyAcuteAccentModifier(char letter)
        {
            // Covers twelve letters, a, c, e, i, l, n, o, r, s, u, y and z, in both cases; 'n'
            // gives 'ń', and a letter outside that set gives '\0'.
            switch (letter)
            {
                case 'a':
                    return 'á';
                case 'c':
                    return 'ć';
                case 'e':
                    return 'é';
                case 'i':
                    return 'í';
                case 'l':
                    return 'ĺ';
                case 'n':
                    return 'ń';
                case 'o':
                    return 'ó';
                case 'r':
                    return 'ŕ';
                case 's':
                    return 'ś';
                case 'u':
                    return 'ú';
                case 'y':
                    return 'ý';
                case 'z':
                    return 'ź';
                case 'A':
                    return 'Á';
                case 'C':
                    return 'Ć';
                case 'E':
                    return 'É';
                case 'I':
                    return 'Í';
                case 'L':
                    return 'Ĺ';
                case 'N':
                    return 'Ń';
                case 'O':
                    return 'Ó';
                case 'R':
                    return 'Ŕ';
                case 'S':
                    return 'Ś';
                case 'U':
                    return 'Ú';
                case 'Y':
                    return 'Ý';
                case 'Z':
                    return 'Ź';
                default:
                    return (char) 0;
            }
        }

        /// <summary>
        /// Applies caron modifier|háček to inputted letter if possible.
        /// </summary>
        /// <param name="letter">Letter to modify</param>
        /// <returns>Modified letter.</returns>
        internal static char ApplyCaronModifier(char letter)
        {
            // Covers c, d, e, l, n, r, s, t and z in both cases; 'r' gives 'ř', while vowels other
            // than e give '\0'.
            switch (letter)
            {
                case 'c':
                    return 'č';
                case 'd':
                    return 'ď';
                case 'e':
                    return 'ě';
                case 'l':
                    return 'ľ';
                case 'n':
                    return 'ň';
                case 'r':
                    return 'ř';
                case 's':
                    return 'š';
                case 't':
                    return 'ť';
                case 'z':
                    return 'ž';
                case 'C':
                    return 'Č';
                case 'D':
                    return 'Ď';
                case 'E':
                    return 'Ě';
                case 'L':
                    return 'Ľ';
                case 'N':
                    return 'Ň';
                case 'R':
                    return 'Ř';
                case 'S':
                    return 'Š';
                case 'T':
                    return 'Ť';
                case 'Z':
                    return 'Ž';
                default:
                    return (char) 0;
            }
        }

        /// <summary>
        /// Gets special extra chars for a given letter.
        /// </summary>
        /// <param name="letter">Letter to get extra chars.</param>
        /// <returns>List of specialized extra chars if exists.</returns>
        internal static char[] GetSpecialChars(char letter)
        {
            // Supplies additional letters for the extra-chars list rather than a combining
            // modifier: 'o' yields two, 'ô' and 'ø', while a, s and their capitals yield one each.
            switch (letter)
            {
                case 'a':
                    return new[] { 'æ' };
                case 'A':
                    return new[] { 'Æ' };
                case 'o':
                    return new[] {'ô', 'ø'};
                case 'O':
                    return new[] {'Ô', 'Ø'}; 
                case 's':
                    return new[] {'ß'};
                case 'S':
                    return new[] { 'ẞ' };
                default:
                    // Null, not an empty array, means there are no extras, and GenerateExtraChars
                    // checks for null before iterating.
                    return null;
            }
        }

        /// <summary>
        /// Gets the target element. Focuses it or finds focused element if target element is not set.
        /// </summary>
        /// <param name="keyboardViewModel">View model containing the target input.</param>
        /// <returns>Focused element.</returns>
        protected static IInputElement GetTargetElement(KeyboardViewModel keyboardViewModel)
        {
            // No Target means there is no WPF element to write into, and callers then fall back to
            // the static keyboard simulator.
            if (keyboardViewModel.Target == null)
            {
                return null;
            }

            IInputElement targetElement = null;

            // A target that can take text directly is used as it is and focused if it is
            // focusable; any other target is treated as a container, and its focused child is
            // looked up instead.
            if(keyboardViewModel.Target is TextBox || keyboardViewModel.Target is IVirtualKeyboardInjectable)
            {
                targetElement = keyboardViewModel.Target;

                if(targetElement.Focusable)
                {
                    targetElement.Focus();
                }
            }

            else
            {
                targetElement = GetFocusedElement(keyboardViewModel);
            }

            // When the element still lacks keyboard focus, a TextBox first has all of its text
            // selected, and then keyboard focus is requested for the element.
            if (targetElement != null && !targetElement.IsKeyboardFocused)
            {
                if (targetElement is TextBox) (targetElement as TextBox).SelectAll();
                System.Windows.Input.Keyboard.Focus(targetElement);
            }

            return targetElement;
        }

        /// <summary>
        /// Gets currently focused input text box.
        /// </summary>
        /// <param name="keyboardViewModel">View model containing the target input.</param>
        /// <returns>Focused element.</returns>
        protected static IInputElement GetFocusedElement(KeyboardViewModel keyboardViewModel)
        {
            // Returns null when there is no Target, and also when no ContentControl is found at or
            // above it.
            if (keyboardViewModel.Target == null)
            {
                return null;
            }
            IInputElement focusedElement = null;
            var contentControl = UiHelper.FindAncestorOrSelf<ContentControl>(keyboardViewModel.Target);

            if (contentControl != null)
            {
                // FocusManager reads the logical focus recorded for the ContentControl. When none
                // is recorded, focus moves to the first element in the control's tab order and is
                // read again, which can still give null if nothing inside can take focus.
                focusedElement = FocusManager.GetFocusedElement(contentControl);

                if (focusedElement == null)
                {
                    contentControl.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));

                    focusedElement  = FocusManager.GetFocusedElement(contentControl);
                }
            }
            return focusedElement;
        }

        /// <summary>
        /// Combines a typed letter with the pending modifier. For example, modifier 'ˇ' with 'c'
        /// gives "č". With 'a' there is no caron form, so the table returns '\0' and the result is
        /// the two-character string "ˇa", the modifier followed by the letter. An unknown modifier
        /// gets the same two-character fallback.
        /// </summary>
        private static string ApplyLetterModifier(char letter, char letterModifier)
        {
            char modifiedLetter;

            switch (letterModifier)
            {
                case '¨':
                    modifiedLetter = ApplyDiaeresisModifier(letter);
                    break;
                case '˚':
                    modifiedLetter = ApplyRingAboveModifier(letter);
                    break;
                case 'ˊ':
                    modifiedLetter = ApplyAcuteAccentModifier(letter);
                    break;
                case 'ˇ':
                    modifiedLetter = ApplyCaronModifier(letter);
                    break;
                default:
                    return $"{letterModifier}{letter}";
            }

            if (modifiedLetter == '\0')
            {
                return $"{letterModifier}{letter}";
            }

            return modifiedLetter.ToString();
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Stores a letter modifier or inputs a character that is selected by this command.
        /// </summary>
        /// <returns><c>True</c> if any character was inputted, <c>false</c> if a letter modifier was stored or the target is disabled.</returns>
        protected virtual bool InsertChar()
        {
            // The code point depends on Shift and Caps Lock at this moment, before Execute clears
            // Shift.
            var letter = _keyViewModel.GetCodePoint();

            // A modifier key only records itself and returns before the target is looked up, so
            // the press neither moves focus nor types anything.
            if (KeyboardViewModel._letterModifierArray.Contains(letter))
            {
                _keyViewModel.KeyboardViewModel.LetterModifier = letter;
                return false;
            }

            var targetElement = GetTargetElement(_keyViewModel.KeyboardViewModel);
            string textToInput;
            // '\0' marks that no modifier is pending, so the letter goes in unchanged.
            if (_keyViewModel.KeyboardViewModel.LetterModifier == '\0')
            {
                textToInput = letter.ToString();
            }
            else
            {
                textToInput = ApplyLetterModifier(letter,
                                                         _keyViewModel.KeyboardViewModel.LetterModifier);
            }


            // With no target, the composed text is typed through the static keyboard simulator as
            // text entry rather than as key codes.
            if (targetElement == null)
            {
                KeyboardViewModel._keyboardSimulator.TextEntry(textToInput);
            }

            else
            {
                if (!targetElement.IsEnabled) return false;

                // An IVirtualKeyboardInjectable is checked before TextBox and inserts the text
                // itself. An enabled element that is neither gets nothing but still counts as
                // input, because control falls through to return true.
                if (targetElement is IVirtualKeyboardInjectable)
                {
                    (targetElement as IVirtualKeyboardInjectable).InsertText(textToInput);
                    return true;
                }

                if (targetElement is TextBox)
                {
                    (targetElement as TextBox).InsertText(textToInput);
                }
            }

            return true;
        }

        #endregion
    }
}
