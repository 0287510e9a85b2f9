namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    /// <summary>
    /// Báze viewmodelů DateViewModel a TimeViewModel.
    /// </summary>
    public abstract class DateTimeViewModelBase : BarElementViewModel
    {
        /// <summary>
        /// The default date format is day and month with no year, and the time format is 24-hour.
        /// Both are used when the settings give a blank format.
        /// </summary>
        protected internal const string DEF_DATE_GADGET_FORMAT = "dd.MM.";
        protected internal const string DEF_TIME_GADGET_FORMAT = "HH:mm";
        private string _format;

        /// <summary>
        /// Formát.
        /// </summary>
        public string Format
        {
            get { return _format; }
            set
            {
                if (Equals(value, _format))
                {
                    return;
                }

                _format = value;
                OnPropertyChanged(nameof(Format));
            }
        }

        /// <summary>
        /// Konstruktor bázové třídy pro time a date viewmodely.
        /// </summary>
        /// <param name="format">Formát.</param>
        protected DateTimeViewModelBase(string format)
        {
            Format = format;
        }
    }
}
