namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Class BlankButton.
    /// </summary>
    internal class BlankButton : Border
    {
    }
}
