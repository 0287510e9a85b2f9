/*
 * Puts one native window inside another through user32 calls. MakeChild either only sets the
 * owner, leaving the window top-level, or rewrites its style to a borderless child and then sets
 * its parent. The style is changed first so that the window is already a child when it is
 * attached. The private wrappers use the 64-bit entry points when pointers are 8 bytes and the
 * 32-bit ones otherwise.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvalor.Platform.Sandwich.Utils
{
    /// <summary>
    /// Puts a window inside another one (Windows only).
    /// </summary>
    public static class SandwichCreator
    {
        private const int GWL_STYLE = -16;
        private const int GWL_HWNDPARENT = -8;
        private const long WS_CHILD = 0x40000000L;
        private const long WS_POPUP = 0x80000000L;
        private const long WS_CAPTION = 0x00C00000L;
        private const long WS_THICKFRAME = 0x00040000L;

        /// <summary>
        /// Makes <paramref name="child"/> a borderless child window of <paramref name="parent"/>,
        /// or, when <paramref name="asOwned"/> is set, a top-level window owned by it.
        /// </summary>
        public static void MakeChild(IntPtr child, IntPtr parent, bool asOwned)
        {
            if (asOwned)
            {
                // GWL_HWNDPARENT on a top-level window changes its owner, not its parent, so its
                // style and frame stay as they were.
                SetWindowLongPtr(child, GWL_HWNDPARENT, parent);
                return;
            }

            var style = GetWindowLongPtr(child, GWL_STYLE).ToInt64();
            // Sets the child bit and clears the popup, caption and sizing-frame bits; every other
            // style bit is kept.
            style = (style | WS_CHILD) & ~(WS_POPUP | WS_CAPTION | WS_THICKFRAME);
            SetWindowLongPtr(child, GWL_STYLE, new IntPtr(style));
            SetParent(child, parent);
        }

        private static IntPtr GetWindowLongPtr(IntPtr window, int index)
        {
            return IntPtr.Size == 8 ? GetWindowLongPtr64(window, index) : new IntPtr(GetWindowLong32(window, index));
        }

        private static IntPtr SetWindowLongPtr(IntPtr window, int index, IntPtr value)
        {
            // In a 32-bit process a pointer fits in an int, so ToInt32 does not truncate.
            return IntPtr.Size == 8 ? SetWindowLongPtr64(window, index, value) : new IntPtr(SetWindowLong32(window, index, value.ToInt32()));
        }

        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtr")]
        private static extern IntPtr GetWindowLongPtr64(IntPtr window, int index);

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern int GetWindowLong32(IntPtr window, int index);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
        private static extern IntPtr SetWindowLongPtr64(IntPtr window, int index, IntPtr value);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern int SetWindowLong32(IntPtr window, int index, int value);

        [DllImport("user32.dll")]
        private static extern IntPtr SetParent(IntPtr child, IntPtr parent);
    }
}
