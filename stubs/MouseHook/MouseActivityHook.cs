// Stand-in for the global low-level mouse hook (a Windows hook outside this product).
// It installs no hook: the callbacks are only invoked by whoever holds the instance, and a
// stopped hook drops them, as an uninstalled hook delivers nothing.
using System;
using System.Drawing;

namespace Lorvalor.Platform.Modules.IO.AdministrativeTools.Logics
{
    /// <summary>
    /// Global mouse hook stand-in; the real hook calls these callbacks with screen coordinates.
    /// </summary>
    public class MouseActivityHook
    {
        /// <summary>
        /// Called when the left mouse button goes down.
        /// </summary>
        public Action<Point> OnMouseLeftDown { get; set; }

        /// <summary>
        /// Called when the mouse pointer moves.
        /// </summary>
        public Action<Point> OnMouseMove { get; set; }

        /// <summary>
        /// Called when the left mouse button goes up.
        /// </summary>
        public Action<Point> OnMouseLeftUp { get; set; }

        /// <summary>
        /// Removes the hook; from now on no callback is delivered.
        /// </summary>
        public void Stop()
        {
            OnMouseLeftDown = null;
            OnMouseMove = null;
            OnMouseLeftUp = null;
        }
    }
}
