using System;
using System.Runtime.InteropServices;

namespace Lorvalor.Platform.Sandwich.Utils.ZOrderManager
{
    /// <summary>
    /// Moves child windows above or below their siblings (Windows only).
    /// </summary>
    public class ZOrderManager
    {
        private static readonly object INSTANCE_LOCK = new object();
        private static ZOrderManager _instance;

        private static readonly IntPtr HWND_TOP = new IntPtr(0);
        private static readonly IntPtr HWND_BOTTOM = new IntPtr(1);
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOMOVE = 0x0002;
        private const uint SWP_NOACTIVATE = 0x0010;

        public static ZOrderManager Instance
        {
            get
            {
                lock (INSTANCE_LOCK)
                {
                    return _instance ?? (_instance = new ZOrderManager());
                }
            }
        }

        /// <summary>
        /// A window that is new in its parent starts below its siblings.
        /// </summary>
        public void RegisterChild(IntPtr child, IntPtr parent)
        {
            BringToBottom(child);
        }

        public void BringToFront(IntPtr window)
        {
            SetWindowPos(window, HWND_TOP, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOACTIVATE);
        }

        public void BringToBottom(IntPtr window)
        {
            SetWindowPos(window, HWND_BOTTOM, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOACTIVATE);
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SetWindowPos(IntPtr window, IntPtr insertAfter, int x, int y, int width, int height, uint flags);
    }
}
