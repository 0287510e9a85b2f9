namespace Lorvalor.Platform.Configuration.Types.Log
{
    /// <summary>
    /// Criteria by which client log messages are sorted.
    /// </summary>
    public static class LogCriteria
    {
        /// <summary>
        /// Severity of a client log message.
        /// </summary>
        public enum Type
        {
            Info,
            Error,
            Critical
        }
    }
}
