/*
 * Time gadget starting with the default time format DEF_TIME_GADGET_FORMAT.
 */
namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    public class TimeViewModel : DateTimeViewModelBase
    {
        public TimeViewModel() : base(DEF_TIME_GADGET_FORMAT)
        {
        }
    }
}
