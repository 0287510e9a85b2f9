using System;
using System.Runtime.InteropServices;

namespace Lorvalor.Platform.Common.Shared.SystemIdleChecker
{
    /// <summary>
    /// How long the system has had no user input (Windows only).
    /// </summary>
    internal static class SystemIdleTime
    {
        /// <summary>
        /// How often the idle checkers read the idle time.
        /// </summary>
        internal static readonly TimeSpan CHECK_INTERVAL = TimeSpan.FromSeconds(1);

        public static TimeSpan Get()
        {
            var info = new LastInputInfo { Size = (uint)Marshal.SizeOf(typeof(LastInputInfo)) };
            if (!GetLastInputInfo(ref info))
            {
                return TimeSpan.Zero;
            }
            return TimeSpan.FromMilliseconds(unchecked((uint)Environment.TickCount - info.Time));
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct LastInputInfo
        {
            public uint Size;
            public uint Time;
        }

        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LastInputInfo info);
    }
}
