namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    using Common.Types;

    /// <summary>
    /// Viewmodel progres ukazatele aktivity.
    /// </summary>
    public class ProgressViewModel : ViewModelBase
    {
        private bool _isIndeterminate;
        private bool _shown;
        private double _value;

        /// <summary>
        /// Nejsou hodnoty progres ukazatele poznamenany?
        /// </summary>
        public bool IsIndeterminate
        {
            get { return _isIndeterminate; }
            set
            {
                // There is no equality check, so every assignment notifies even when the value is
                // unchanged.
                _isIndeterminate = value;
                OnPropertyChanged(nameof(IsIndeterminate));
            }
        }

        /// <summary>
        /// Je zobrazen na obrazovce?
        /// </summary>
        public bool Shown
        {
            get { return _shown; }
            set
            {
                // Notifies on every assignment, like the other progress properties.
                _shown = value;
                OnPropertyChanged(nameof(Shown));
            }
        }

        /// <summary>
        /// Hodnota aktivity.
        /// </summary>
        public double Value
        {
            get { return _value; }
            set
            {
                // The range is not clamped here; the value is passed as given to the view.
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }
    }
}
