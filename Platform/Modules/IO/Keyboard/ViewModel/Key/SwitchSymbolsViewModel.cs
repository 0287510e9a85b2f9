/*
 * A special key whose label follows the symbols state. It starts as symbolsText, and after each
 * press it shows alphaText while symbols are visible and symbolsText otherwise.
 */
using System.ComponentModel;

using Lorvalor.Platform.Modules.IO.Keyboard.Properties;
using Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Key
{
    public class SwitchSymbolsViewModel : SpecialKeyViewModel, INotifyPropertyChanged
    {
        #region Fields

        private string _text;

        #endregion Fields

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events

        #region Properties

        /// <summary>
        /// This Text and the PropertyChanged event above hide the base members of the same names,
        /// so the label can change after construction and raise its own notification.
        /// </summary>
        public string Text
        {
            get => _text;
            set
            {
                if (value == _text)
                {
                    return;
                }

                _text = value;
                OnPropertyChanged(nameof(Text));
            }
        }

        #endregion Properties

        #region Methods

        public SwitchSymbolsViewModel(string alphaText, string symbolsText, KeyboardViewModel keyboardViewModel) :
            base(symbolsText, keyboardViewModel)
        {
            // The callback receives SymbolsVisible after the flip; true selects alphaText and
            // false selects symbolsText.
            PressedCommand = new SwitchSymbolsCommand(keyboardViewModel, b => Text = b ? alphaText : symbolsText);

            Text = symbolsText;
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Methods
    }
}
