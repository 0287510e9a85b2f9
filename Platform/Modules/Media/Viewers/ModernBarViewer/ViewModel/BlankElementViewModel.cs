namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    /// <summary>
    /// Neviditelný element bary.
    /// </summary>
    internal class BlankElementViewModel : BarElementViewModel { }
}
