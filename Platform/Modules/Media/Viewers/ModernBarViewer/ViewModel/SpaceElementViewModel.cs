namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    /// <summary>
    /// Viewmodel prázdného prostoru bary.
    /// </summary>
    internal class SpaceElementViewModel : BarElementViewModel { }
}
