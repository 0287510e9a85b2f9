namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Input;
    using Common.Utils;
    using EventArgs;
    using Model;

    /// <summary>
    /// Viewmodel pro selektor jazyka.
    /// </summary>
    public class LanguageSelectorViewModel : BarElementViewModel
    {
        /// <summary>
        /// Delay in milliseconds before the change command runs; fast cycling through languages
        /// fires only the last selection.
        /// </summary>
        private const double CHANGED_DELAY = 500;
        private ICommand _changed;
        private CultureInfo _selectedLanguage;
        private Delayed _onChangedDelay;

        /// <summary>
        /// Seznam všech jazyků.
        /// </summary>
        public ObservableCollection<CultureInfo> Languages { get; } = new ObservableCollection<CultureInfo>();

        /// <summary>
        /// Zvolený jazyk.
        /// </summary>
        public CultureInfo SelectedLanguage
        {
            get { return _selectedLanguage; }
            set
            {
                if (Equals(_selectedLanguage, value))
                {
                    return;
                }

                _selectedLanguage = value;
                OnPropertyChanged(nameof(SelectedLanguage));
                // Notifies the binding at once but defers the command. This also runs for the
                // constructor's selection and when SetLanguages resets it, possibly with null.
                OnChangedDelayed(new CultureChangedEventHandlerArgs(value));
            }
        }

        /// <summary>
        /// Command, který je zavolán při změně jazyka.
        /// </summary>
        public ICommand Changed
        {
            get { return _changed; }
            set
            {
                if (Equals(_changed, value))
                {
                    return;
                }

                _changed = value;
                OnPropertyChanged(nameof(Changed));
            }
        }

        /// <summary>
        /// Command k výběru dalšího jazyka.
        /// </summary>
        public ICommand SelectNext { get; }

        /// <summary>
        /// Konstruktor viewmodelu.
        /// </summary>
        public LanguageSelectorViewModel()
        {
            SelectNext = new ActionCommand(SelectNextLanguage);
            // Seeds a selection before any settings are applied; BarViewModel clears it again in
            // SetLanguages.
            Languages.Add(CultureInfo.CurrentCulture);
            SelectedLanguage = Languages[0];
        }

        /// <summary>
        /// Vybere další jazyk.
        /// </summary>
        private void SelectNextLanguage()
        {
            // With zero or one language there is nothing to cycle to.
            if (Languages.Count <= 1)
            {
                return;
            }
            int selectedIndex = Languages.IndexOf(SelectedLanguage);
            // Wraps around to the start. If the selection is not in the list, IndexOf returns -1
            // and the first language is chosen.
            SelectedLanguage = Languages[(selectedIndex + 1) % Languages.Count];
        }

        /// <summary>
        /// Zpozdeni pro odeslani signalu o zmene jazyka.
        /// </summary>
        /// <param name="args">Parametry události změny jazyka.</param>
        private void OnChangedDelayed(CultureChangedEventHandlerArgs args)
        {
            // Cancels the pending notification so only the latest selection within the delay is
            // sent.
            _onChangedDelay?.Abort();
            _onChangedDelay = Delayed.Do(() => OnChanged(args), CHANGED_DELAY);
        }

        /// <summary>
        /// Zavolá command změny jazyka.
        /// </summary>
        /// <param name="args">Parametry události změny jazyka.</param>
        private void OnChanged(CultureChangedEventHandlerArgs args)
        {
            // args.CultureInfo may be null when the list was empty; whether that runs is up to the
            // command's CanExecute.
            if (Changed?.CanExecute(args.CultureInfo) ?? false)
            {
                Changed?.Execute(args.CultureInfo);
            }
        }
    }
}
