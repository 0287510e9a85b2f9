/*
 * Groups the four bar gadgets as fixed instances; BarViewModel sets their visibility, formats and
 * languages, and GetViewModelByName can place them in the bar order.
 */
using Lorvalor.Client.Common.Types;

namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    public class GadgetsViewModel : ViewModelBase
    {
        public LanguageSelectorViewModel LanguageSelector { get; } = new LanguageSelectorViewModel();

        public TimeViewModel Time { get; } = new TimeViewModel();

        public DateViewModel Date { get; } = new DateViewModel();

        public ActiveLogoViewModel ActiveLogo { get; } = new ActiveLogoViewModel();
    }
}
