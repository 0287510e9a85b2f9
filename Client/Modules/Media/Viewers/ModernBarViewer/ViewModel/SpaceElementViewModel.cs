/*
 * Stateless spacer element; GetViewModelByName creates a new one for each "empty" or "space"
 * entry.
 */
namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    internal class SpaceElementViewModel : BarElementViewModel
    {
        public SpaceElementViewModel()
        {
        }
    }
}
