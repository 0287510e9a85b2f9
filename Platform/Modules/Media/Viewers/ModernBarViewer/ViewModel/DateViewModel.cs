namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    /// <summary>
    /// Viewmodel pro gadget date.
    /// </summary>
    public class DateViewModel : DateTimeViewModelBase
    {
        /// <summary>
        /// Konstruktor viewmodelu.
        /// </summary>
        public DateViewModel() : base(DEF_DATE_GADGET_FORMAT) { }
    }
}
