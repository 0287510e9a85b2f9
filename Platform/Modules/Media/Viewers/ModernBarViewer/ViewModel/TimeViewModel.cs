namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    /// <summary>
    /// Viewmodel pro gadget time.
    /// </summary>
    public class TimeViewModel : DateTimeViewModelBase
    {
        ///<summary>
        /// Konstruktor viewmodelu.
        /// </summary>
        public TimeViewModel() : base(DEF_TIME_GADGET_FORMAT) { }
    }
}
