using System;

namespace Lorvalor.Platform.Common.Interfaces
{
    /// <summary>
    /// Logger with one method per severity; the sender names the object that logs.
    /// </summary>
    public interface INiceLogger
    {
        /// <summary>
        /// Logs a diagnostic message.
        /// </summary>
        void Debug(object sender, string message);

        /// <summary>
        /// Logs an informational message.
        /// </summary>
        void Info(object sender, string message);

        /// <summary>
        /// Logs a warning message.
        /// </summary>
        void Warning(object sender, string message);

        /// <summary>
        /// Logs an exception as a warning.
        /// </summary>
        void Warning(object sender, Exception exception);

        /// <summary>
        /// Logs an exception as an error.
        /// </summary>
        void Error(object sender, Exception exception);

        /// <summary>
        /// Logs an exception as an error, with a message that tells where it happened.
        /// </summary>
        void Error(object sender, Exception exception, string message);
    }
}
