/*
 * Keeps the list of selectable cultures and the current one; SelectNext cycles through the list,
 * and every change of SelectedLanguage is passed on to the Changed command after a delay. The list
 * starts with the current culture only, which BarViewModel clears and refills.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Input;
using Lorvalor.Client.Common.Utils;
using Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.EventArgs;
using Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.Model;

namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    public class LanguageSelectorViewModel : BarElementViewModel
    {
        /// <summary>
        /// Passed to Delayed.Do as the wait before Changed is invoked.
        /// </summary>
        private const double CHANGED_DELAY = 500;
        private ICommand _changed;
        private Delayed _onChangedDelay;

        private CultureInfo _selectedLanguage;

        public CultureInfo SelectedLanguage
        {
            get => _selectedLanguage;
            set
            {
                if (Equals(_selectedLanguage, value))
                {
                    return;
                }

                _selectedLanguage = value;
                OnPropertyChanged();
                // Scheduled after OnPropertyChanged, so bound views update at once while the
                // command waits.
                OnChangedDelayed(new CultureChangedEventHandlerArgs(value));
            }
        }

        public ICommand Changed
        {
            get => _changed;
            set
            {
                if (Equals(_changed, value))
                {
                    return;
                }

                _changed = value;
                OnPropertyChanged();
            }
        }

        public ICommand SelectNext { get; }

        public ObservableCollection<CultureInfo> Languages { get; } = new ObservableCollection<CultureInfo>();

        public LanguageSelectorViewModel()
        {
            SelectNext = new ActionCommand(SelectNextLanguage);
            Languages.Add(CultureInfo.CurrentCulture);
            SelectedLanguage = Languages[0];
        }

        /// <summary>
        /// Does nothing with zero or one language. Otherwise it moves one step and wraps: with
        /// three languages and index 2, (2 + 1) % 3 selects index 0. If the selection is not in the
        /// list, IndexOf gives -1 and the first language is chosen.
        /// </summary>
        private void SelectNextLanguage()
        {
            if (Languages.Count <= 1)
            {
                return;
            }

            int index = Languages.IndexOf(SelectedLanguage);
            SelectedLanguage = Languages[(index + 1) % Languages.Count];
        }

        /// <summary>
        /// Each change aborts the call scheduled by the previous change before scheduling its own,
        /// and the lambda captures this change's culture.
        /// </summary>
        private void OnChangedDelayed(CultureChangedEventHandlerArgs args)
        {
            _onChangedDelay?.Abort();
            _onChangedDelay = Delayed.Do(() => OnChanged(args), CHANGED_DELAY);
        }

        /// <summary>
        /// Changed is read when the delay ends, not when the call was scheduled, so a command bound
        /// in between still receives the culture; with no command, or CanExecute false, nothing
        /// happens.
        /// </summary>
        private void OnChanged(CultureChangedEventHandlerArgs args)
        {
            if (Changed?.CanExecute(args.CultureInfo) ?? false)
            {
                Changed?.Execute(args.CultureInfo);
            }
        }
    }
}
