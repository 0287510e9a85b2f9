/*
 * An empty Border subclass that wraps each display TransitionPresenter hosts.
 */
using System.Windows.Controls;

namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule.Transition
{
    public class TransitionBorder : Border
    {
        public TransitionBorder()
        {
        }
    }
}
