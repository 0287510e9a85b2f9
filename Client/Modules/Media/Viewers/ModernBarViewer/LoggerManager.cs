/*
 * Holds one process-wide logger in a lazily created singleton; the viewer factory overwrites it
 * each time it creates a viewer, so the last logger supplied wins.
 */
namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer
{
    using Lorvalor.Client.Modules.Interfaces.Base.Interfaces;

    internal class LoggerManager
    {
        private static readonly object INSTANCE_LOCK = new object();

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

        internal ILogger Logger { get; set; }
    }
}
