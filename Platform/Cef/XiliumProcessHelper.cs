using Lorvalor.Platform.Common.Interfaces;
using Xilium.CefGlue;

namespace Lorvalor.Platform.Cef
{
    /// <summary>
    /// Starts the embedded browser runtime of this process.
    /// </summary>
    public static class XiliumProcessHelper
    {
        private static readonly object START_LOCK = new object();
        private static bool _isStarted;

        /// <summary>
        /// Starts the runtime the first time it is called; later calls do nothing.
        /// </summary>
        public static void StartNormalXiliumOnce(INiceLogger logger)
        {
            lock (START_LOCK)
            {
                if (_isStarted)
                {
                    return;
                }
                CefRuntime.Initialize();
                _isStarted = true;
                logger?.Info(typeof(XiliumProcessHelper), "Prohlizec byl spusten.");
            }
        }
    }
}
