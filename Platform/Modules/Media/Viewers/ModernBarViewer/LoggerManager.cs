/*
 * Holds one process-wide ILogger in a lazily created, lock-guarded singleton. The factory assigns
 * it on each CreateInstance and view controls read it, so the latest assignment is what later
 * reads see.
 */
using System;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;

namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer
{
    internal class LoggerManager
    {
        #region Singleton
        private static readonly Object INSTANCE_LOCK = new Object();
        private static LoggerManager _instance;

        public static LoggerManager Instance
        {
            get
            {
                lock (INSTANCE_LOCK)
                {
                    return _instance ?? (_instance = new LoggerManager());
                }
            }
        }
        #endregion

        internal ILogger Logger { get; set; }
    }
}
