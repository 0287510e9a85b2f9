/*
 * Shared base for the date and time gadgets: holds a format string, starts with the default each
 * subclass passes in, and notifies only when the format actually changes.
 */
namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    public abstract class DateTimeViewModelBase : BarElementViewModel
    {
        /// <summary>
        /// BarViewModel overrides these defaults only with non-blank configured formats.
        /// </summary>
        protected internal const string DEF_DATE_GADGET_FORMAT = "dd.MM.";
        protected internal const string DEF_TIME_GADGET_FORMAT = "HH:mm";

        private string _format;

        public string Format
        {
            get => _format;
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

        protected DateTimeViewModelBase(string format)
        {
            Format = format;
        }
    }
}
