/*
 * Thin wrapper around a raw Win32 window handle that hides, shows, moves and resizes the window
 * through user32 calls. Move and Resize share one SetWindowPos call and pick flags so that only
 * the relevant half of the arguments takes effect. The return values of the native calls are
 * ignored.
 */
namespace Lorvalor.Platform.Modules.Controllers.Modern
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows;

    internal class HandleHelper
    {
        public IntPtr Handle { get; }

        public HandleHelper(IntPtr handle)
        {
            this.Handle = handle;
        }

        public void Hide()
        {
            NativeMethods.ShowWindowAsync(this.Handle, NativeMethods.SW_HIDE);
        }

        public void Show()
        {
            NativeMethods.ShowWindowAsync(this.Handle, NativeMethods.SW_SHOW);
        }

        public void Move(Int32Rect r)
        {
            // IgnoreZOrder makes SetWindowPos skip the IntPtr.Zero insert-after handle, so the
            // window keeps its place in the stacking order.
            NativeMethods.SetWindowPos(this.Handle, IntPtr.Zero,
                r.X, r.Y,
                r.Width, r.Height,
                NativeMethods.SetWindowPosFlags.IgnoreZOrder);
        }

        /// <summary>
        /// Coordinates are truncated by the cast, for example 10.7 becomes 10. IgnoreResize makes
        /// the -1 width and height placeholders have no effect.
        /// </summary>
        public void Move(Point p)
        {
            NativeMethods.SetWindowPos(this.Handle, IntPtr.Zero,
                (int)p.X, (int)p.Y,
                -1, -1,
                NativeMethods.SetWindowPosFlags.IgnoreZOrder | NativeMethods.SetWindowPosFlags.IgnoreResize);
        }

        /// <summary>
        /// IgnoreMove makes the -1 position placeholders have no effect; only the truncated width
        /// and height apply.
        /// </summary>
        public void Resize(Size s)
        {
            NativeMethods.SetWindowPos(this.Handle, IntPtr.Zero,
                -1, -1,
                (int)s.Width, (int)s.Height,
                NativeMethods.SetWindowPosFlags.IgnoreZOrder | NativeMethods.SetWindowPosFlags.IgnoreMove);
        }

        internal class NativeMethods
        {
            /// <summary>
            /// With SetLastError, a failure code could be read through Marshal.GetLastWin32Error,
            /// but the callers here never read it.
            /// </summary>
            [DllImport("user32.dll", EntryPoint = "SetWindowPos", SetLastError = true)]
            internal static extern bool SetWindowPos(
                IntPtr hWnd,
                IntPtr hWndInsertAfter,
                int X,
                int Y,
                int cx,
                int cy,
                SetWindowPosFlags uFlags);

            [DllImport("user32.dll", EntryPoint = "ShowWindowAsync")]
            internal static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

            internal static readonly int SW_HIDE = 0;
            internal static readonly int SW_SHOW = 5;

            // SetWindowPos

            internal static readonly IntPtr HWND_BOTTOM = new IntPtr(1);
            internal static readonly IntPtr HWND_TOP = new IntPtr(0);
            internal static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);

            /// <summary>
            /// Some names share a value and act as aliases: DrawFrame and FrameChanged are both
            /// 0x0020, and DoNotChangeOwnerZOrder and DoNotReposition are both 0x0200.
            /// </summary>
            [Flags]
            internal enum SetWindowPosFlags : uint
            {
                AsynchronousWindowPosition = 0x4000, DeferErase = 0x2000, DrawFrame = 0x0020,
                FrameChanged = 0x0020, HideWindow = 0x0080, DoNotActivate = 0x0010,
                DoNotCopyBits = 0x0100, IgnoreMove = 0x0002, DoNotChangeOwnerZOrder = 0x0200,
                DoNotRedraw = 0x0008, DoNotReposition = 0x0200, DoNotSendChangingEvent = 0x0400,
                IgnoreResize = 0x0001, IgnoreZOrder = 0x0004, ShowWindow = 0x0040
            }
        }
    }
}
