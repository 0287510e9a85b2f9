using System;
using System.Windows.Threading;

namespace Lorvalor.Platform.Common.Shared.Ui
{
    public static class DispatcherExtensions
    {
        /// <summary>
        /// Runs the action at once on the dispatcher's own thread, otherwise invokes it there and
        /// waits.
        /// </summary>
        public static void CheckedInvoke(this Dispatcher dispatcher, Action action)
        {
            if (dispatcher.CheckAccess())
            {
                action();
                return;
            }
            dispatcher.Invoke(DispatcherPriority.Normal, action);
        }
    }
}
