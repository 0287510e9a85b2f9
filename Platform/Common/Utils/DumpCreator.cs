using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace Lorvalor.Platform.Common.Utils
{
    /// <summary>
    /// Writes a memory dump of this process for later diagnosis.
    /// </summary>
    public static class DumpCreator
    {
        private const int MINI_DUMP_WITH_FULL_MEMORY = 2;

        /// <summary>
        /// Writes the dump into the temporary folder; returns its path, or null when no dump could
        /// be written.
        /// </summary>
        public static string TryCreate()
        {
            try
            {
                var process = Process.GetCurrentProcess();
                var path = Path.Combine(Path.GetTempPath(), $"{process.ProcessName}_{DateTime.Now:yyyyMMdd_HHmmss}.dmp");
                using (var file = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    if (MiniDumpWriteDump(process.Handle, (uint)process.Id, file.SafeFileHandle.DangerousGetHandle(),
                            MINI_DUMP_WITH_FULL_MEMORY, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero))
                    {
                        return path;
                    }
                }
                File.Delete(path);
            }
            catch (Exception)
            {
            }
            return null;
        }

        [DllImport("dbghelp.dll", SetLastError = true)]
        private static extern bool MiniDumpWriteDump(IntPtr process, uint processId, IntPtr file, int dumpType,
            IntPtr exceptionParam, IntPtr userStreamParam, IntPtr callbackParam);
    }
}
