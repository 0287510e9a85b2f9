namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    /// <summary>
    /// Pohled na model aktivního loga.
    /// </summary>
    public class ActiveLogoViewModel : BarElementViewModel
    {
        /// <summary>
        /// Progres ukazatel.
        /// </summary>
        public ProgressViewModel Progress { get; } = new ProgressViewModel();

        /// <summary>
        /// Viewmodel loga.
        /// </summary>
        public LogoViewModel Logo { get; } = new LogoViewModel();
    }
}
