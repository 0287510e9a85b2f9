/*
 * Wraps a WPF window's native handle in a HandleHelper. HandleHelper stays null only when getting
 * the handle throws InvalidOperationException, so callers test it before use.
 */
using System.Windows;
using System.Windows.Interop;

namespace Lorvalor.Platform.Modules.Controllers.Modern
{
    internal class WindowHelper
    {
        public HandleHelper HandleHelper { get; }

        public WindowHelper(Window window, bool useEnsureHandle = false)
        {
            var interopHelper = new WindowInteropHelper(window);
            try
            {
                // EnsureHandle creates the native window if it does not exist yet. Handle alone
                // gives IntPtr.Zero for a window whose handle was never created.
                var nativeHandle = useEnsureHandle ? interopHelper.EnsureHandle() : interopHelper.Handle;
                HandleHelper = new HandleHelper(nativeHandle);
            }
            catch (System.InvalidOperationException){}
        }
    }
}
