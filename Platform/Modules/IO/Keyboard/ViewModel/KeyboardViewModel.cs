/*
 * Backs a WPF on-screen keyboard: every visible key is a KeyViewModel exposed as a property that
 * the view binds to, and the settable key properties raise PropertyChanged so bound buttons follow
 * a replacement. Keys fall into two groups. Symbol, numpad and function keys are built once in the
 * constructor and never change. Digit, letter, extra, switch-language and clear keys are rebuilt
 * from a KeyAssignmentSet whenever SelectedKeyboardLayout takes a new value. That value can be set
 * directly, taken from the first entry when Languages is assigned, or cycled by
 * SwitchToNextLanguage, and each route ends in SetKeyAssignmentsTo and then CreateKeyViewModels.
 * Every key is handed this view model, which also holds the caps, shift and letter-modifier state
 * and the static input simulator.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;

using Lorvalor.Platform.LorvalorKiosk.WindowsInput;
using Lorvalor.Platform.Modules.IO.Keyboard.Converters;
using Lorvalor.Platform.Modules.IO.Keyboard.Enums;
using Lorvalor.Platform.Modules.IO.Keyboard.Model;
using Lorvalor.Platform.Modules.IO.Keyboard.Model.KeyAssignmentSets;
using Lorvalor.Platform.Modules.IO.Keyboard.Model.Themes;
using Lorvalor.Platform.Modules.IO.Keyboard.Model.Themes.Dark;
using Lorvalor.Platform.Modules.IO.Keyboard.Properties;
using Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Key;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel
{
    using KeyboardInputSimulator = Lorvalor.Platform.LorvalorKiosk.WindowsInput.KeyboardSimulator;

    /// <summary>
    /// This class implements the logic of the soft keyboard
    /// </summary>
    public class KeyboardViewModel : INotifyPropertyChanged
    {
        #region Constants
        private const KeyboardLayoutType DEFAULT_KEYBOARD_LAYOUT = KeyboardLayoutType.English;
        #endregion

        #region Static Fields
        /// <summary>
        /// Static, so a single simulator is created once, on first use of the type, and shared by
        /// every keyboard instance; internal visibility lets other types in the same assembly reach
        /// it.
        /// </summary>
        internal static KeyboardInputSimulator _keyboardSimulator = new KeyboardInputSimulator();
        /// <summary>
        /// Four modifier characters in one static array shared by all instances; since it is a
        /// mutable array, a change to any element is seen by every keyboard.
        /// </summary>
        internal static char[] _letterModifierArray = { '¨', '˚', 'ˊ', 'ˇ' };
        #endregion

        #region Fields
        private Key.KeyViewModel _backspace;
        /// <summary>
        /// Default spacing of 2 device-independent units on all four sides of each key button; read
        /// and replaced through ButtonMargin.
        /// </summary>
        private Thickness _buttonMargin = new Thickness(2);
        /// <summary>
        /// Has no initializer, so ButtonPadding starts at zero on every side.
        /// </summary>
        private Thickness _buttonPadding;
        private Key.KeyViewModel _capsLock;
        private Key.KeyViewModel _clear;
        /// <summary>
        /// Starting font sizes are 18 for FontSizeLarge and 14 for FontSizeSmall; both can be
        /// replaced through their properties.
        /// </summary>
        private double _fontSizeLarge = 18;
        private double _fontSizeSmall = 14;
        private Key.KeyViewModel _enter;
        /// <summary>
        /// Caps and shift flags behind IsCapsLock and IsShiftLock; both start false and are stored
        /// independently of each other.
        /// </summary>
        private bool _isCapsLock;
        private bool _isShiftLock;
        /// <summary>
        /// Starts as the null character and changes only through LetterModifier, which raises no
        /// notification.
        /// </summary>
        private char _letterModifier;
        private Key.KeyViewModel _num0;
        private Key.KeyViewModel _num1;
        private Key.KeyViewModel _num2;
        private Key.KeyViewModel _num3;
        private Key.KeyViewModel _num4;
        private Key.KeyViewModel _num5;
        private Key.KeyViewModel _num6;
        private Key.KeyViewModel _num7;
        private Key.KeyViewModel _num8;
        private Key.KeyViewModel _num9;
        private Key.KeyViewModel _numDecimalSeparator;
        private Key.KeyViewModel _numDivide;
        private Key.KeyViewModel _numMinus;
        private Key.KeyViewModel _numMultiply;
        private Key.KeyViewModel _numPlus;
        /// <summary>
        /// Backing field for SelectedKeyboardLayout; it begins at the enum's default value, and the
        /// setter compares against it, so a layout triggers a rebuild only when it differs from
        /// what is stored here.
        /// </summary>
        private KeyboardLayoutType _selectedKeyboardLayout;
        private RelayCommand _selectLanguageCommand;
        private Key.KeyViewModel _shift;
        private RelayCommand _shiftCommand;
        private Visibility _shiftOffPictogramVisibility;
        private Visibility _shiftOnPictogramVisibility = Visibility.Collapsed;
        private Key.KeyViewModel _space;
        private Key.KeyViewModel _switchLanguage;
        private RelayCommand _switchLayoutCommand;
        private bool _symbolsVisible;
        private Key.KeyViewModel _tab;
        /// <summary>
        /// A new DarkKeyboardTheme is in place from construction, so bindings to Theme have a value
        /// before any caller assigns one.
        /// </summary>
        private IKeyboardTheme _theme = new DarkKeyboardTheme();
        /// <summary>
        /// Backing fields for the layout-dependent keys; each stays null until CreateKeyViewModels
        /// first runs and is then replaced with a new instance on every layout change.
        /// </summary>
        private Key.KeyViewModel _vk0;
        private Key.KeyViewModel _vk1;
        private Key.KeyViewModel _vk2;
        private Key.KeyViewModel _vk3;
        private Key.KeyViewModel _vk4;
        private Key.KeyViewModel _vk5;
        private Key.KeyViewModel _vk6;
        private Key.KeyViewModel _vk7;
        private Key.KeyViewModel _vk8;
        private Key.KeyViewModel _vk9;
        private Key.KeyViewModel _vkA;
        private Key.KeyViewModel _vkAt;
        private Key.KeyViewModel _vkB;
        private Key.KeyViewModel _vkC;
        private Key.KeyViewModel _vkD;
        private Key.KeyViewModel _vkE;
        /// <summary>
        /// The four extra keys are rebuilt from the assignment set like the letters, but their
        /// properties have public setters, so callers can also swap them between layout changes.
        /// </summary>
        private Key.KeyViewModel _vkExtra0;
        private Key.KeyViewModel _vkExtra1;
        private Key.KeyViewModel _vkExtra2;
        private Key.KeyViewModel _vkExtra3;
        private Key.KeyViewModel _vkF;
        private Key.KeyViewModel _vkG;
        private Key.KeyViewModel _vkH;
        private Key.KeyViewModel _vkI;
        private Key.KeyViewModel _vkJ;
        private Key.KeyViewModel _vkK;
        private Key.KeyViewModel _vkL;
        private Key.KeyViewModel _vkM;
        private Key.KeyViewModel _vkN;
        private Key.KeyViewModel _vkO;
        private Key.KeyViewModel _vkOem1;
        private Key.KeyViewModel _vkOem2;
        private Key.KeyViewModel _vkOem3;
        private Key.KeyViewModel _vkOem4;
        private Key.KeyViewModel _vkOem5;
        private Key.KeyViewModel _vkOem6;
        private Key.KeyViewModel _vkOem7;
        private Key.KeyViewModel _vkOemComma;
        private Key.KeyViewModel _vkOemMinus;
        private Key.KeyViewModel _vkOemPeriod;
        private Key.KeyViewModel _vkOemPlus;
        private Key.KeyViewModel _vkP;
        private Key.KeyViewModel _vkQ;
        private Key.KeyViewModel _vkR;
        private Key.KeyViewModel _vkS;
        private Key.KeyViewModel _vkT;
        private Key.KeyViewModel _vkU;
        private Key.KeyViewModel _vkV;
        private Key.KeyViewModel _vkW;
        private Key.KeyViewModel _vkX;
        private Key.KeyViewModel _vkY;
        private Key.KeyViewModel _vkZ;
        /// <summary>
        /// Starts as an empty array rather than null, so Languages can be read and its Length
        /// checked before a list is assigned; SwitchToNextLanguage still needs at least one entry.
        /// </summary>
        private KeyboardLayoutType[] _languages = new KeyboardLayoutType[0];
        private bool _languageSelectionIsOpen;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Creates a new instance of the <see cref="KeyboardViewModel"/> class.
        /// </summary>
        public KeyboardViewModel()
        {
            // Assigned through the property, not the field, so when Czech differs from the field's
            // starting value the letter, digit, extra, switch-language and clear keys are built
            // here via SetKeyAssignmentsTo. The fixed keys below do not depend on this step.
            this.SelectedKeyboardLayout = KeyboardLayoutType.Czech;

            // Symbol keys are the same for every layout: each is built once and stored in a
            // getter-only property, so later layout changes never replace them. This key and a few
            // others pass a second character and true; most of the rest pass the null character as
            // the second character and no flag.
            this.VkUniPeriod = new KeyViewModel(
                this,
                new KeyAssignment('.', '?', true));

            // Comma pairs with '!' as its second character; the standalone '!' key further down is
            // a separate instance with its own binding.
            this.VkUniComma = new KeyViewModel(
                this,
                new KeyAssignment(',', '!', true));

            this.VkUniPlus = new KeyViewModel(
                this,
                new KeyAssignment('+', '\0'));

            this.VkUniStar = new KeyViewModel(
                this,
                new KeyAssignment('*', '\0'));

            this.VkUniSlash = new KeyViewModel(
                this,
                new KeyAssignment('/', '\0'));

            this.VkUniEq = new KeyViewModel(
                this,
                new KeyAssignment('=', '\0'));

            this.VkUniUnderscore = new KeyViewModel(
                this,
                new KeyAssignment('_', '\0'));

            this.VkUniPerc = new KeyViewModel(
                this,
                new KeyAssignment('%', '\0'));

            this.VkUniExcl = new KeyViewModel(
                this,
                new KeyAssignment('!', '\0'));

            this.VkUniAt = new KeyViewModel(
                this,
                new KeyAssignment('@', '\0'));

            this.VkUniString = new KeyViewModel(
                this,
                new KeyAssignment('$', '\0'));

            // The euro sign is a plain non-ASCII char literal, so the source file's encoding has
            // to keep it intact.
            this.VkUniEuro = new KeyViewModel(
                this,
                new KeyAssignment('€', '\0'));

            this.VkUniAmp = new KeyViewModel(
                this,
                new KeyAssignment('&', '\0'));

            this.VkUniSharp = new KeyViewModel(
                this,
                new KeyAssignment('#', '\0'));

            this.VkUniMinus = new KeyViewModel(
                this,
                new KeyAssignment('-', '\0'));

            this.VkUniQou = new KeyViewModel(
                this,
                new KeyAssignment('\'', '\0'));

            this.VkUniDQou = new KeyViewModel(
                this,
                new KeyAssignment('\"', '\0'));

            this.VkUniColon = new KeyViewModel(
                this,
                new KeyAssignment(':', '\0'));

            this.VkUniSemicolon = new KeyViewModel(
                this,
                new KeyAssignment(';', '\0'));

            this.VkUniQuest = new KeyViewModel(
                this,
                new KeyAssignment('?', '\0'));

            // Tilde, backslash and the two brace keys also pair a second character with true, like
            // the period and comma keys.
            this.VkUniTilda = new KeyViewModel(
                this,
                new KeyAssignment('~', '°', true));

            // The backslash is written as an escaped literal, as are the single and double quote
            // keys above.
            this.VkUniBSlash = new KeyViewModel(
                this,
                new KeyAssignment('\\', '`', true));

            this.VkUniBrackA1 = new KeyViewModel(
                this,
                new KeyAssignment('(', '\0'));

            this.VkUniBrackA2 = new KeyViewModel(
                this,
                new KeyAssignment(')', '\0'));

            this.VkUniBrackB1 = new KeyViewModel(
                this,
                new KeyAssignment('[', '\0'));

            this.VkUniBrackB2 = new KeyViewModel(
                this,
                new KeyAssignment(']', '\0'));

            this.VkUniBrackC1 = new KeyViewModel(
                this,
                new KeyAssignment('{', '<', true));

            this.VkUniBrackC2 = new KeyViewModel(
                this,
                new KeyAssignment('}', '>', true));

            this.VkUniPipe = new KeyViewModel(
                this,
                new KeyAssignment('|', '\0'));

            this.VkUniPower = new KeyViewModel(
                this,
                new KeyAssignment('^', '\0'));

            // numpad numbers
            this.Num1 = new KeyViewModel(
                this,
                new KeyAssignment('1'));

            this.Num2 = new KeyViewModel(
                this,
                new KeyAssignment('2'));

            this.Num3 = new KeyViewModel(
                this,
                new KeyAssignment('3'));

            this.Num4 = new KeyViewModel(
                this,
                new KeyAssignment('4'));

            this.Num5 = new KeyViewModel(
                this,
                new KeyAssignment('5'));

            this.Num6 = new KeyViewModel(
                this,
                new KeyAssignment('6'));

            this.Num7 = new KeyViewModel(
                this,
                new KeyAssignment('7'));

            this.Num8 = new KeyViewModel(
                this,
                new KeyAssignment('8'));

            this.Num9 = new KeyViewModel(
                this,
                new KeyAssignment('9'));

            this.Num0 = new KeyViewModel(
                this,
                new KeyAssignment('0'));

            // Numpad keys take a single character each, unlike the symbol keys; the operator keys
            // repeat characters that symbol keys also carry, but they are separate instances bound
            // separately.
            this.NumMinus = new KeyViewModel(
                this,
                new KeyAssignment('-'));

            this.NumPlus = new KeyViewModel(
                this,
                new KeyAssignment('+'));

            this.NumMultiply = new KeyViewModel(
                this,
                new KeyAssignment('*'));

            this.NumDivide = new KeyViewModel(
                this,
                new KeyAssignment('/'));

            // Key view models
            this.Enter = new EnterKeyViewModel(
                "Enter",
                this);

            // Enter, Shift, Caps Lock and Backspace are KeyViewModel subclasses built from a
            // caption string and this view model instead of from a KeyAssignment.
            this.Shift = new ShiftKeyViewModel(
                "Shift",
                this);

            this.CapsLock = new CapsLockKeyViewModel(
                "Caps Lock",
                this);

            this.Backspace = new BackspaceKeyViewModel(
                "Backspace",
                this);

            // Space and HideKeyboard receive no caption, only this view model; SwitchSymbols is
            // the one key given two captions, passed exactly as written.
            this.Space = new SpaceKeyViewModel(
                this);

            this.SwitchSymbols = new SwitchSymbolsViewModel(
                "ABC", 
                "?123", 
                this);

            this.HideKeyboard = new HideKeyboardViewModel(
                this);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Pattern for every digit and letter key: the getter returns the field, and the private
        /// setter, called from CreateKeyViewModels, stores the new instance and raises
        /// PropertyChanged. The Equals check skips the event when the same instance is assigned
        /// again.
        /// </summary>
        public KeyViewModel Vk1
        {
            get
            {
                return this._vk1;
            }
            private set
            {
                if (Equals(value, this._vk1))
                {
                    return;
                }

                this._vk1 = value;
                // The string has to match the property name exactly; if it does not, bindings to
                // Vk1 keep showing the old key after a layout change.
                this.OnPropertyChanged("Vk1");
            }
        }

        public KeyViewModel Vk2
        {
            get
            {
                return this._vk2;
            }
            private set
            {
                if (Equals(value, this._vk2))
                {
                    return;
                }

                this._vk2 = value;
                this.OnPropertyChanged("Vk2");
            }
        }

        public KeyViewModel Vk3
        {
            get
            {
                return this._vk3;
            }
            private set
            {
                if (Equals(value, this._vk3))
                {
                    return;
                }

                this._vk3 = value;
                this.OnPropertyChanged("Vk3");
            }
        }

        public KeyViewModel Vk4
        {
            get
            {
                return this._vk4;
            }
            private set
            {
                if (Equals(value, this._vk4))
                {
                    return;
                }

                this._vk4 = value;
                this.OnPropertyChanged("Vk4");
            }
        }

        public KeyViewModel Vk5
        {
            get
            {
                return this._vk5;
            }
            private set
            {
                if (Equals(value, this._vk5))
                {
                    return;
                }

                this._vk5 = value;
                this.OnPropertyChanged("Vk5");
            }
        }

        public KeyViewModel Vk6
        {
            get
            {
                return this._vk6;
            }
            private set
            {
                if (Equals(value, this._vk6))
                {
                    return;
                }

                this._vk6 = value;
                this.OnPropertyChanged("Vk6");
            }
        }

        public KeyViewModel Vk7
        {
            get
            {
                return this._vk7;
            }
            private set
            {
                if (Equals(value, this._vk7))
                {
                    return;
                }

                this._vk7 = value;
                this.OnPropertyChanged("Vk7");
            }
        }

        public KeyViewModel Vk8
        {
            get
            {
                return this._vk8;
            }
            private set
            {
                if (Equals(value, this._vk8))
                {
                    return;
                }

                this._vk8 = value;
                this.OnPropertyChanged("Vk8");
            }
        }

        public KeyViewModel Vk9
        {
            get
            {
                return this._vk9;
            }
            private set
            {
                if (Equals(value, this._vk9))
                {
                    return;
                }

                this._vk9 = value;
                this.OnPropertyChanged("Vk9");
            }
        }

        public KeyViewModel Vk0
        {
            get
            {
                return this._vk0;
            }
            private set
            {
                if (Equals(value, this._vk0))
                {
                    return;
                }

                this._vk0 = value;
                this.OnPropertyChanged("Vk0");
            }
        }

        /// <summary>
        /// Getter-only: set once in the constructor to a BackspaceKeyViewModel and never replaced,
        /// so it needs no change notification.
        /// </summary>
        public KeyViewModel Backspace { get; }

        /// <summary>
        /// Letter keys appear in keyboard row order, Q to P, then A to L, then Z to M, matching the
        /// names on the assignment set.
        /// </summary>
        public KeyViewModel VkQ
        {
            get
            {
                return this._vkQ;
            }
            private set
            {
                if (Equals(value, this._vkQ))
                {
                    return;
                }

                this._vkQ = value;
                this.OnPropertyChanged("VkQ");
            }
        }

        public KeyViewModel VkW
        {
            get
            {
                return this._vkW;
            }
            private set
            {
                if (Equals(value, this._vkW))
                {
                    return;
                }

                this._vkW = value;
                this.OnPropertyChanged("VkW");
            }
        }

        public KeyViewModel VkE
        {
            get
            {
                return this._vkE;
            }
            private set
            {
                if (Equals(value, this._vkE))
                {
                    return;
                }

                this._vkE = value;
                this.OnPropertyChanged("VkE");
            }
        }

        public KeyViewModel VkR
        {
            get
            {
                return this._vkR;
            }
            private set
            {
                if (Equals(value, this._vkR))
                {
                    return;
                }

                this._vkR = value;
                this.OnPropertyChanged("VkR");
            }
        }

        public KeyViewModel VkT
        {
            get
            {
                return this._vkT;
            }
            private set
            {
                if (Equals(value, this._vkT))
                {
                    return;
                }

                this._vkT = value;
                this.OnPropertyChanged("VkT");
            }
        }

        public KeyViewModel VkY
        {
            get
            {
                return this._vkY;
            }
            private set
            {
                if (Equals(value, this._vkY))
                {
                    return;
                }

                this._vkY = value;
                this.OnPropertyChanged("VkY");
            }
        }

        public KeyViewModel VkU
        {
            get
            {
                return this._vkU;
            }
            private set
            {
                if (Equals(value, this._vkU))
                {
                    return;
                }

                this._vkU = value;
                this.OnPropertyChanged("VkU");
            }
        }

        public KeyViewModel VkI
        {
            get
            {
                return this._vkI;
            }
            private set
            {
                if (Equals(value, this._vkI))
                {
                    return;
                }

                this._vkI = value;
                this.OnPropertyChanged("VkI");
            }
        }

        public KeyViewModel VkO
        {
            get
            {
                return this._vkO;
            }
            private set
            {
                if (Equals(value, this._vkO))
                {
                    return;
                }

                this._vkO = value;
                this.OnPropertyChanged("VkO");
            }
        }

        public KeyViewModel VkP
        {
            get
            {
                return this._vkP;
            }
            private set
            {
                if (Equals(value, this._vkP))
                {
                    return;
                }

                this._vkP = value;
                this.OnPropertyChanged("VkP");
            }
        }

        /// <summary>
        /// CapsLock, like Backspace, Enter, Shift, Space, SwitchSymbols and HideKeyboard, is fixed
        /// at construction and does not follow layout changes.
        /// </summary>
        public KeyViewModel CapsLock { get; }

        public KeyViewModel VkA
        {
            get
            {
                return this._vkA;
            }
            private set
            {
                if (Equals(value, this._vkA))
                {
                    return;
                }

                this._vkA = value;
                this.OnPropertyChanged("VkA");
            }
        }

        public KeyViewModel VkS
        {
            get
            {
                return this._vkS;
            }
            private set
            {
                if (Equals(value, this._vkS))
                {
                    return;
                }

                this._vkS = value;
                this.OnPropertyChanged("VkS");
            }
        }

        public KeyViewModel VkD
        {
            get
            {
                return this._vkD;
            }
            private set
            {
                if (Equals(value, this._vkD))
                {
                    return;
                }

                this._vkD = value;
                this.OnPropertyChanged("VkD");
            }
        }

        public KeyViewModel VkF
        {
            get
            {
                return this._vkF;
            }
            private set
            {
                if (Equals(value, this._vkF))
                {
                    return;
                }

                this._vkF = value;
                this.OnPropertyChanged("VkF");
            }
        }

        public KeyViewModel VkG
        {
            get
            {
                return this._vkG;
            }
            private set
            {
                if (Equals(value, this._vkG))
                {
                    return;
                }

                this._vkG = value;
                this.OnPropertyChanged("VkG");
            }
        }

        public KeyViewModel VkH
        {
            get
            {
                return this._vkH;
            }
            private set
            {
                if (Equals(value, this._vkH))
                {
                    return;
                }

                this._vkH = value;
                this.OnPropertyChanged("VkH");
            }
        }

        public KeyViewModel VkJ
        {
            get
            {
                return this._vkJ;
            }
            private set
            {
                if (Equals(value, this._vkJ))
                {
                    return;
                }

                this._vkJ = value;
                this.OnPropertyChanged("VkJ");
            }
        }

        public KeyViewModel VkK
        {
            get
            {
                return this._vkK;
            }
            private set
            {
                if (Equals(value, this._vkK))
                {
                    return;
                }

                this._vkK = value;
                this.OnPropertyChanged("VkK");
            }
        }

        public KeyViewModel VkL
        {
            get
            {
                return this._vkL;
            }
            private set
            {
                if (Equals(value, this._vkL))
                {
                    return;
                }

                this._vkL = value;
                this.OnPropertyChanged("VkL");
            }
        }

        public KeyViewModel Enter { get; }

        public KeyViewModel Shift { get; }

        public KeyViewModel VkZ
        {
            get
            {
                return this._vkZ;
            }
            private set
            {
                if (Equals(value, this._vkZ))
                {
                    return;
                }

                this._vkZ = value;
                this.OnPropertyChanged("VkZ");
            }
        }

        public KeyViewModel VkX
        {
            get
            {
                return this._vkX;
            }
            private set
            {
                if (Equals(value, this._vkX))
                {
                    return;
                }

                this._vkX = value;
                this.OnPropertyChanged("VkX");
            }
        }

        public KeyViewModel VkC
        {
            get
            {
                return this._vkC;
            }
            private set
            {
                if (Equals(value, this._vkC))
                {
                    return;
                }

                this._vkC = value;
                this.OnPropertyChanged("VkC");
            }
        }

        public KeyViewModel VkV
        {
            get
            {
                return this._vkV;
            }
            private set
            {
                if (Equals(value, this._vkV))
                {
                    return;
                }

                this._vkV = value;
                this.OnPropertyChanged("VkV");
            }
        }

        public KeyViewModel VkB
        {
            get
            {
                return this._vkB;
            }
            private set
            {
                if (Equals(value, this._vkB))
                {
                    return;
                }

                this._vkB = value;
                this.OnPropertyChanged("VkB");
            }
        }

        public KeyViewModel VkN
        {
            get
            {
                return this._vkN;
            }
            private set
            {
                if (Equals(value, this._vkN))
                {
                    return;
                }

                this._vkN = value;
                this.OnPropertyChanged("VkN");
            }
        }

        public KeyViewModel VkM
        {
            get
            {
                return this._vkM;
            }
            private set
            {
                if (Equals(value, this._vkM))
                {
                    return;
                }

                this._vkM = value;
                this.OnPropertyChanged("VkM");
            }
        }

        public KeyViewModel Space { get; }

        /// <summary>
        /// Built in the constructor with the captions "ABC" and "?123"; getter-only, so it stays
        /// the same instance for the keyboard's lifetime.
        /// </summary>
        public KeyViewModel SwitchSymbols { get; }

        public KeyViewModel HideKeyboard { get; }

        /// <summary>
        /// Unlike the letter keys, this setter is public, so outside code can swap the key;
        /// CreateKeyViewModels replaces it again on the next layout change.
        /// </summary>
        public KeyViewModel SwitchLanguage
        {
            get
            {
                return this._switchLanguage;
            }
            set
            {
                if (Equals(value, this._switchLanguage))
                {
                    return;
                }

                this._switchLanguage = value;
                this.OnPropertyChanged("SwitchLanguage");
            }
        }

        /// <summary>
        /// Rebuilt with each layout so that its caption comes from the current assignment set; the
        /// setter is private.
        /// </summary>
        public KeyViewModel Clear
        {
            get
            {
                return this._clear;
            }
            private set
            {
                if (Equals(value, this._clear))
                {
                    return;
                }

                this._clear = value;
                this.OnPropertyChanged("Clear");
            }
        }

        /// <summary>
        /// Numpad keys are getter-only and set once in the constructor, so they do not change with
        /// the layout.
        /// </summary>
        public KeyViewModel Num1 { get; }
        public KeyViewModel Num2 { get; }
        public KeyViewModel Num3 { get; }
        public KeyViewModel Num4 { get; }
        public KeyViewModel Num5 { get; }
        public KeyViewModel Num6 { get; }
        public KeyViewModel Num7 { get; }
        public KeyViewModel Num8 { get; }
        public KeyViewModel Num9 { get; }
        public KeyViewModel Num0 { get; }
        public KeyViewModel NumMinus { get; }
        public KeyViewModel NumPlus { get; }
        public KeyViewModel NumMultiply { get; }
        public KeyViewModel NumDivide { get; }

        /// <summary>
        /// Public setter, but CreateKeyViewModels also assigns it, so a key set from outside lasts
        /// only until the next layout change.
        /// </summary>
        public KeyViewModel VkExtra0
        {
            get
            {
                return this._vkExtra0;
            }
            set
            {
                if (Equals(value, this._vkExtra0))
                {
                    return;
                }
                this._vkExtra0 = value;
                this.OnPropertyChanged("VkExtra0");
            }
        }

        public KeyViewModel VkExtra1
        {
            get
            {
                return this._vkExtra1;
            }
            set
            {
                if (Equals(value, this._vkExtra1))
                {
                    return;
                }
                this._vkExtra1 = value;
                this.OnPropertyChanged("VkExtra1");
            }
        }

        public KeyViewModel VkExtra2
        {
            get
            {
                return this._vkExtra2;
            }
            set
            {
                if (Equals(value, this._vkExtra2))
                {
                    return;
                }
                this._vkExtra2 = value;
                this.OnPropertyChanged("VkExtra2");
            }
        }

        public KeyViewModel VkExtra3
        {
            get
            {
                return this._vkExtra3;
            }
            set
            {
                if (Equals(value, this._vkExtra3))
                {
                    return;
                }
                this._vkExtra3 = value;
                this.OnPropertyChanged("VkExtra3");
            }
        }

        /// <summary>
        /// Symbol keys: getter-only, built once in the constructor and shared by all layouts.
        /// </summary>
        public KeyViewModel VkUniPeriod { get; }

        public KeyViewModel VkUniComma { get; }

        public KeyViewModel VkUniPlus { get; }

        public KeyViewModel VkUniStar { get; }

        public KeyViewModel VkUniSlash { get; }

        public KeyViewModel VkUniEq { get; }

        public KeyViewModel VkUniUnderscore { get; }

        public KeyViewModel VkUniPerc { get; }

        public KeyViewModel VkUniExcl { get; }

        public KeyViewModel VkUniAt { get; }

        public KeyViewModel VkUniString { get; }

        public KeyViewModel VkUniEuro { get; }

        public KeyViewModel VkUniAmp { get; }

        public KeyViewModel VkUniSharp { get; }

        public KeyViewModel VkUniMinus { get; }

        public KeyViewModel VkUniQou { get; }

        public KeyViewModel VkUniDQou { get; }

        public KeyViewModel VkUniColon { get; }

        public KeyViewModel VkUniSemicolon { get; }

        public KeyViewModel VkUniQuest { get; }

        public KeyViewModel VkUniTilda { get; }

        public KeyViewModel VkUniBSlash { get; }

        public KeyViewModel VkUniBrackA1 { get; }

        public KeyViewModel VkUniBrackA2 { get; }

        public KeyViewModel VkUniBrackB1 { get; }

        public KeyViewModel VkUniBrackB2 { get; }

        public KeyViewModel VkUniBrackC1 { get; }

        public KeyViewModel VkUniBrackC2 { get; }

        public KeyViewModel VkUniPipe { get; }

        public KeyViewModel VkUniPower { get; }

        /// <summary>
        /// The class only stores this flag and raises IsCapsLock when it changes; nothing here
        /// reads it to change key assignments.
        /// </summary>
        public bool IsCapsLock
        {
            get
            {
                return this._isCapsLock;
            }
            set
            {
                if (value == this._isCapsLock)
                {
                    return;
                }
                this._isCapsLock = value;
                this.OnPropertyChanged("IsCapsLock");
            }
        }

        /// <summary>
        /// Kept apart from IsCapsLock; setting one leaves the other as it was.
        /// </summary>
        public bool IsShiftLock
        {
            get
            {
                return this._isShiftLock;
            }
            set
            {
                if (value == this._isShiftLock)
                {
                    return;
                }
                this._isShiftLock = value;
                this.OnPropertyChanged("IsShiftLock");
            }
        }

        /// <summary>
        /// Internal, with no equality check and no PropertyChanged, so setting it updates nothing
        /// in the view; it is plain state read and written directly.
        /// </summary>
        internal char LetterModifier
        {
            get
            {
                return this._letterModifier;
            }
            set
            {
                this._letterModifier = value;
            }
        }

        /// <summary>
        /// Assigning this property is the single trigger for rebuilding the layout-dependent keys;
        /// the constructor, Languages and SwitchToNextLanguage all go through it.
        /// </summary>
        public KeyboardLayoutType SelectedKeyboardLayout
        {
            get
            {
                return this._selectedKeyboardLayout;
            }
            set
            {
                if (value == this._selectedKeyboardLayout)
                {
                    return;
                }
                // Store, notify, then rebuild: handlers of the SelectedKeyboardLayout event run
                // before the keys change and still see the previous layout's keys. Each key
                // property then raises its own event as CreateKeyViewModels replaces it.
                this._selectedKeyboardLayout = value;
                this.OnPropertyChanged("SelectedKeyboardLayout");
                this.SetKeyAssignmentsTo(this._selectedKeyboardLayout);
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification, so assigning it does not update
        /// bindings.
        /// </summary>
        public Control Target { get; set; }

        public IKeyboardTheme Theme
        {
            get
            {
                return this._theme;
            }
            set
            {
                // The static Equals returns true for the same reference, so reassigning the
                // current theme instance raises no event.
                if (Equals(value, this._theme))
                {
                    return;
                }
                this._theme = value;
                this.OnPropertyChanged("Theme");
            }
        }

        public double FontSizeSmall
        {
            get
            {
                return this._fontSizeSmall;
            }
            set
            {
                // double.Equals compares exact values and treats NaN as equal to NaN, so assigning
                // NaN twice raises only one event.
                if (value.Equals(this._fontSizeSmall))
                {
                    return;
                }
                this._fontSizeSmall = value;
                this.OnPropertyChanged("FontSizeSmall");
            }
        }

        public double FontSizeLarge
        {
            get
            {
                return this._fontSizeLarge;
            }
            set
            {
                if (value.Equals(this._fontSizeLarge))
                {
                    return;
                }
                this._fontSizeLarge = value;
                this.OnPropertyChanged("FontSizeLarge");
            }
        }

        public Thickness ButtonMargin
        {
            get
            {
                return this._buttonMargin;
            }
            set
            {
                // Thickness compares all four sides by value, so assigning new Thickness(2) over
                // the default raises nothing.
                if (value.Equals(this._buttonMargin))
                {
                    return;
                }
                this._buttonMargin = value;
                this.OnPropertyChanged("ButtonMargin");
            }
        }

        /// <summary>
        /// Starts at zero on all sides, unlike ButtonMargin.
        /// </summary>
        public Thickness ButtonPadding
        {
            get
            {
                return this._buttonPadding;
            }
            set
            {
                if (value.Equals(this._buttonPadding))
                {
                    return;
                }
                this._buttonPadding = value;
                this.OnPropertyChanged("ButtonPadding");
            }
        }

        /// <summary>
        /// Layouts available for cycling. Order matters, since assigning the array selects index 0
        /// and SwitchToNextLanguage moves to the next index.
        /// </summary>
        public KeyboardLayoutType[] Languages
        {
            get
            {
                return this._languages;
            }
            set
            {
                // Arrays compare by reference here, so a new array with the same entries still
                // counts as a change and reselects its first entry.
                if (Equals(value, this._languages))
                {
                    return;
                }
                // Stored before the length check; a null value is kept and then throws
                // NullReferenceException on value.Length.
                this._languages = value;
                // For example, assigning { English, Czech } while Czech is selected sets the
                // layout to English and rebuilds the keys, all before the Languages event fires;
                // an empty array keeps the current layout.
                if (value.Length > 0)
                {
                    this.SelectedKeyboardLayout = value[0];
                }

                this.OnPropertyChanged("Languages");
            }
        }

        /// <summary>
        /// Like AllowDrag, this flag is only stored and announced; no method here reads it.
        /// </summary>
        public bool SymbolsVisible
        {
            get
            {
                return this._symbolsVisible;
            }
            set
            {
                if (value == this._symbolsVisible)
                {
                    return;
                }
                this._symbolsVisible = value;
                this.OnPropertyChanged("SymbolsVisible");
            }
        }

        /// <summary>
        /// Backing field for AllowDrag, declared here rather than with the other fields; starts
        /// false.
        /// </summary>
        private bool _allowDrag;

        public bool AllowDrag
        {
            get
            {
                return this._allowDrag;
            }
            set
            {
                if (value == this._allowDrag)
                {
                    return;
                }
                this._allowDrag = value;
                this.OnPropertyChanged("AllowDrag");
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Moves to the entry after the selected layout in Languages, wrapping to the start. With {
        /// English, Czech, German }, from Czech the search stops at index 1 and German at index 2
        /// is selected; from German, (2 + 1) % 3 = 0 selects English.
        /// </summary>
        public void SwitchToNextLanguage()
        {
            int selectedLanguageIndex = 0;
            // Linear search. If the selected layout is not in the array, the loop ends with the
            // index equal to Length, so with three entries the pick is (3 + 1) % 3 = 1, the second
            // entry, and with one entry it is that entry.
            for (; selectedLanguageIndex < this.Languages.Length; selectedLanguageIndex++)
            {
                if (this.Languages[selectedLanguageIndex] == this.SelectedKeyboardLayout)
                {
                    break;
                }
            }

            // With an empty Languages array the modulo divides by zero and throws
            // DivideByZeroException, so at least one language must be assigned first. The setter
            // rebuilds the keys only if the picked layout differs; a one-entry array that holds
            // the current layout changes nothing.
            this.SelectedKeyboardLayout =
                this.Languages[(selectedLanguageIndex + 1) % this.Languages.Length];
        }
        #endregion

        #region Methods

        /// <summary>
        /// Turns a layout type into the inputs for the rebuild: the converter's ConvertBack gives a
        /// CultureInfo, and KeyAssignmentSet.GetKeyAsignmentSet gives the per-key assignments.
        /// Called from the SelectedKeyboardLayout setter after the new value is stored.
        /// </summary>
        private void SetKeyAssignmentsTo(KeyboardLayoutType keyboardLayout)
        {
            CultureInfo cultureInfo = new CultureInfoToKeyboardLayoutTypeConverter().ConvertBack(
                keyboardLayout);
            // The same layout value drives both lookups, so the culture and the assignment set
            // passed on always belong to one layout.
            this.CreateKeyViewModels(
                KeyAssignmentSet.GetKeyAsignmentSet(keyboardLayout),
                cultureInfo);
        }
        #endregion

        #region Methods


        /// <summary>
        /// Replaces every layout-dependent key with a new KeyViewModel built from the matching
        /// entry in the set. Each property setter raises its own PropertyChanged, so one layout
        /// change produces one event per replaced key, while symbol, numpad and function keys are
        /// left alone.
        /// </summary>
        private void CreateKeyViewModels(
            KeyAssignmentSet keyAssignmentSet,
            CultureInfo cultureInfo)
        {
            // Digits first, then the three letter rows; each new instance gets this view model and
            // the set's assignment for that position.
            this.Vk1 = new KeyViewModel(this, keyAssignmentSet.Vk1);
            this.Vk2 = new KeyViewModel(this, keyAssignmentSet.Vk2);
            this.Vk3 = new KeyViewModel(this, keyAssignmentSet.Vk3);
            this.Vk4 = new KeyViewModel(this, keyAssignmentSet.Vk4);
            this.Vk5 = new KeyViewModel(this, keyAssignmentSet.Vk5);
            this.Vk6 = new KeyViewModel(this, keyAssignmentSet.Vk6);
            this.Vk7 = new KeyViewModel(this, keyAssignmentSet.Vk7);
            this.Vk8 = new KeyViewModel(this, keyAssignmentSet.Vk8);
            this.Vk9 = new KeyViewModel(this, keyAssignmentSet.Vk9);
            this.Vk0 = new KeyViewModel(this, keyAssignmentSet.Vk0);
            this.VkQ = new KeyViewModel(this, keyAssignmentSet.VkQ);
            this.VkW = new KeyViewModel(this, keyAssignmentSet.VkW);
            this.VkE = new KeyViewModel(this, keyAssignmentSet.VkE);
            this.VkR = new KeyViewModel(this, keyAssignmentSet.VkR);
            this.VkT = new KeyViewModel(this, keyAssignmentSet.VkT);
            this.VkY = new KeyViewModel(this, keyAssignmentSet.VkY);
            this.VkU = new KeyViewModel(this, keyAssignmentSet.VkU);
            this.VkI = new KeyViewModel(this, keyAssignmentSet.VkI);
            this.VkO = new KeyViewModel(this, keyAssignmentSet.VkO);
            this.VkP = new KeyViewModel(this, keyAssignmentSet.VkP);
            this.VkA = new KeyViewModel(this, keyAssignmentSet.VkA);
            this.VkS = new KeyViewModel(this, keyAssignmentSet.VkS);
            this.VkD = new KeyViewModel(this, keyAssignmentSet.VkD);
            this.VkF = new KeyViewModel(this, keyAssignmentSet.VkF);
            this.VkG = new KeyViewModel(this, keyAssignmentSet.VkG);
            this.VkH = new KeyViewModel(this, keyAssignmentSet.VkH);
            this.VkJ = new KeyViewModel(this, keyAssignmentSet.VkJ);
            this.VkK = new KeyViewModel(this, keyAssignmentSet.VkK);
            this.VkL = new KeyViewModel(this, keyAssignmentSet.VkL);
            this.VkZ = new KeyViewModel(this, keyAssignmentSet.VkZ);
            this.VkX = new KeyViewModel(this, keyAssignmentSet.VkX);
            this.VkC = new KeyViewModel(this, keyAssignmentSet.VkC);
            this.VkV = new KeyViewModel(this, keyAssignmentSet.VkV);
            this.VkB = new KeyViewModel(this, keyAssignmentSet.VkB);
            this.VkN = new KeyViewModel(this, keyAssignmentSet.VkN);
            this.VkM = new KeyViewModel(this, keyAssignmentSet.VkM);

            // SwitchLanguage and Clear are subclasses rebuilt here because their caption text
            // comes from the assignment set, so the captions follow the selected layout.
            this.SwitchLanguage = new SwitchLanguageKeyViewModel(
                keyAssignmentSet.ButtonSwitchLanguageText,
                this);

            this.Clear = new ClearKeyViewModel(
                keyAssignmentSet.ButtonClearText,
                this);

            // Extra keys are rebuilt last, overwriting anything assigned through their public
            // setters since the previous layout change.
            this.VkExtra0 = new KeyViewModel(this, keyAssignmentSet.VkExtra0);
            this.VkExtra1 = new KeyViewModel(this, keyAssignmentSet.VkExtra1);
            this.VkExtra2 = new KeyViewModel(this, keyAssignmentSet.VkExtra2);
            this.VkExtra3 = new KeyViewModel(this, keyAssignmentSet.VkExtra3);
        }

        #endregion

        #region Implementation of INotifyPropertyChanged
#pragma warning disable

        #region INotifyPropertyChanged Implementation
        /// <summary>
        /// The property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The property changed.
        /// </summary>
        /// <param name="propertyName">
        /// The property name.
        /// </param>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The null-conditional reads the event delegate once, so a handler removed between the
            // check and the call cannot cause a null reference; with no subscribers nothing
            // happens. The method is virtual, so a subclass can override it to add work around
            // each notification.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
#pragma warning restore

        #endregion
    }
}
