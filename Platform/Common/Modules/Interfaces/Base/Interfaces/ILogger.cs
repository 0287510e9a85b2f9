using System;
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Configuration.Types.Log;

namespace Lorvalor.Platform.Modules.Interfaces.Base.Interfaces
{
    /// <summary>
    /// Logger handed to the modules; adds messages sorted by <see cref="LogCriteria.Type"/>.
    /// </summary>
    public interface ILogger : INiceLogger
    {
        /// <summary>
        /// Logs an exception under the given criteria.
        /// </summary>
        void LogClientMsg(object sender, LogCriteria.Type type, Exception exception);

        /// <summary>
        /// Logs a message under the given criteria.
        /// </summary>
        void LogClientMsg(object sender, LogCriteria.Type type, string message);

        /// <summary>
        /// Logs an exception with a message under the given criteria.
        /// </summary>
        void LogClientMsg(object sender, LogCriteria.Type type, Exception exception, string message);
    }
}
