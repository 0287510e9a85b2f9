/*
 * Date gadget starting with the default date format DEF_DATE_GADGET_FORMAT.
 */
namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    public class DateViewModel : DateTimeViewModelBase
    {
        public DateViewModel() : base(DEF_DATE_GADGET_FORMAT)
        {
        }
    }
}
