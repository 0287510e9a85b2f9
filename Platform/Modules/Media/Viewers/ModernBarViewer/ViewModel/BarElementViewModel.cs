namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    using Common.Types;
    using Model;

    /// <summary>
    /// Společná báze pro všechny viewmodely prvků bary (tlačítka, date, time, ...).
    /// </summary>
    public class BarElementViewModel : ViewModelBase
    {
        /// <summary>
        /// Elements start visible; the settings turn them off explicitly.
        /// </summary>
        private bool _isVisible = true;
        /// <summary>
        /// Scale and maximum size parsed from the button order string; shared element instances get
        /// it overwritten each time SetOrder runs.
        /// </summary>
        private ButtonInfo _info;

        /// <summary>
        /// Je viditelný?
        /// </summary>
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                if (Equals(value, _isVisible))
                {
                    return;
                }

                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        /// <summary>
        /// Informace k příkazu tlačítka.
        /// </summary>
        public ButtonInfo Info
        {
            get { return _info; }
            set
            {
                if (Equals(value, _info))
                {
                    return;
                }

                _info = value;
                OnPropertyChanged(nameof(Info));
            }
        }
    }
}
