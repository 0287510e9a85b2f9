using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;

using Lorvalor.Platform.Modules.IO.Keyboard.Model;
using Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Key
{
    /// <summary>
    /// Represents a keyboard key. Manages a corresponding character key input.
    /// </summary>
    public class KeyViewModel : INotifyPropertyChanged, System.ICloneable
    {
        #region Members

        /// <summary>
        /// Caps lock Unicode code point.
        /// </summary>
        protected char _capsLockCodePoint;
        /// <summary>
        /// Held in a field so the setter can skip assigning the same command again and raise
        /// PropertyChanged only on a real change.
        /// </summary>
        private ICommand _pressedCommand;

        /// <summary>
        /// Shifted Unicode code point.
        /// </summary>
        protected char _shiftedCodePoint;

        /// <summary>
        /// Unshifted Unicode code point.
        /// </summary>
        protected char _unshiftedCodePoint;

        #endregion

        #region Properties

        /// <summary>
        /// Command binding to character input.
        /// </summary>
        public ICommand PressedCommand
        {
            get => _pressedCommand;
            set
            {
                // Assigning the same command again raises no PropertyChanged.
                if (Equals(_pressedCommand, value))
                {
                    return;
                }
                _pressedCommand = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Returns <see cref="KeyboardViewModel"/> object that contains this key.
        /// </summary>
        public KeyboardViewModel KeyboardViewModel { get; }

        /// <summary>
        /// Flag that decides if both shifted and unshifted symbols should be shown on key's surface.
        /// </summary>
        public bool IsToShowBothGlyphs { get; }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Used by special keys, which set their own PressedCommand; all code points stay '\0'.
        /// </summary>
        public KeyViewModel(KeyboardViewModel keyboardViewModel)
        {
            KeyboardViewModel = keyboardViewModel;
        }

        public KeyViewModel(KeyboardViewModel keyboardViewModel, KeyAssignment keyAssignment) : this(keyboardViewModel)
        {
            IsToShowBothGlyphs   = keyAssignment.IsToShowBothGlyphs;
            // The code points are cast to char, so a value above 0xFFFF is truncated, and a key
            // cannot hold a surrogate pair.
            UnshiftedCodePoint = (char)keyAssignment.UnshiftedCodePoint;
            ShiftedCodePoint   = (char)keyAssignment.ShiftedCodePoint;
            CapsLockCodePoint  = (char)keyAssignment.CapsLockCodePoint;

            // Character keys type through KeyPressedCommand; subclasses that build on this
            // constructor may replace the command afterwards.
            PressedCommand = new KeyPressedCommand(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a caracter depending on keyboard modifiers state.
        /// </summary>
        public char GetCodePoint()
        {
            // The modifier state is read at the moment of the press, so the same key returns
            // different characters as shift and caps lock change.
            var isShiftLock = KeyboardViewModel.IsShiftLock;
            var isCapsLock = KeyboardViewModel.IsCapsLock;

            // Shift and caps lock together cancel out and give the unshifted character, just as
            // having neither does.
            if (isShiftLock && !isCapsLock)
            {
                return ShiftedCodePoint;
            }
            else if (!isShiftLock && isCapsLock)
            {
                return CapsLockCodePoint;
            }

            return UnshiftedCodePoint;
        }

        /// <summary>
        /// Returns list of variations.
        /// </summary>
        public KeyViewModel[] GenerateExtraChars()
        {
            var extraChars = new List<KeyViewModel>();
            // Variants are built from the character currently shown, so with shift on, 'A' gives
            // 'Á', not 'á'.
            var letter = GetCodePoint();

            // Each Apply method returns '\0' when the letter has no such variant, and that variant
            // is then skipped.
            var modChar = KeyPressedCommand.ApplyCaronModifier(letter);
            if (modChar != 0)
            {
                // New keys get a fresh KeyPressedCommand on the same keyboard, so pressing a
                // variant types it like a normal key.
                extraChars.Add(new KeyViewModel(KeyboardViewModel, new KeyAssignment(modChar)));
            }
            modChar = KeyPressedCommand.ApplyAcuteAccentModifier(letter);
            if (modChar != 0)
            {
                extraChars.Add(new KeyViewModel(KeyboardViewModel, new KeyAssignment(modChar)));
            }
            modChar = KeyPressedCommand.ApplyDiaeresisModifier(letter);
            if (modChar != 0)
            {
            extraChars.Add(new KeyViewModel(KeyboardViewModel, new KeyAssignment(modChar)));
            }
            modChar = KeyPressedCommand.ApplyRingAboveModifier(letter);
            if (modChar != 0)
            {
                extraChars.Add(new KeyViewModel(KeyboardViewModel, new KeyAssignment(modChar)));
            }
            // GetSpecialChars returns null, never an empty array, when a letter has no extras.
            var specialChars = KeyPressedCommand.GetSpecialChars(letter);
            if (specialChars != null)
            {
                foreach (var specialChar in specialChars)
                {
                    extraChars.Add(new KeyViewModel(KeyboardViewModel, new KeyAssignment(specialChar)));
                }
            }

            // The order is caron, acute, diaeresis, ring, then the special characters. For example
            // 'e' yields ě, é, ë.
            return extraChars.ToArray();
        }

        /// <summary>
        /// Unicode code point associated with a key on the virtual keyboard without modifiers, such as CapsLock, Shift, Alt, Ctrl.
        /// </summary>
        public char UnshiftedCodePoint { get; }

        /// <summary>
        /// Unicode code point associated with a key on the virtual keyboard tied with Shift modifier.
        /// </summary>
        public char ShiftedCodePoint { get; }

        /// <summary>
        /// Unicode code point associated with a key on the virtual keyboard tied with CapsLock modifier.
        /// </summary>
        public char CapsLockCodePoint { get; }

        /// <summary>
        /// The clone shares the same PressedCommand instance, so it still acts on the original key,
        /// not on the clone.
        /// </summary>
        public object Clone()
        {
            // Only the code points and the glyph flag are copied; Text and other subclass state
            // are not carried over.
            return new KeyViewModel(KeyboardViewModel, new KeyAssignment(UnshiftedCodePoint, ShiftedCodePoint, CapsLockCodePoint, IsToShowBothGlyphs))
            {
                PressedCommand = PressedCommand
            };
        }

        /// <summary>
        /// Invokes <see cref="PropertyChangedEventHandler"/> when a property is changed.
        /// </summary>
        /// <param name="propertyName">Name of the modified property.</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With CallerMemberName, a call from a property setter passes that property's name
            // automatically.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

    }
}
