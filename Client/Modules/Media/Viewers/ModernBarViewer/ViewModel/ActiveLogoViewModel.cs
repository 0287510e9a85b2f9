/*
 * Bar element view model carrying one progress and one logo view model, both fixed at
 * construction.
 */
namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    public class ActiveLogoViewModel : BarElementViewModel
    {
        public ProgressViewModel Progress { get; } = new ProgressViewModel();

        public LogoViewModel Logo { get; } = new LogoViewModel();
    }
}
