/*
 * Formats every log call into one timestamped line and writes it to both the console and Trace.
 */
using System;
using System.Diagnostics;
using Lorvalor.Platform.Configuration.Types.Log;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;

namespace Lorvalor.Player
{
    /// <summary>
    /// Logger writing to the console and to Trace.
    /// </summary>
    internal class ConsoleLogger : ILogger
    {
        public void Debug(object sender, string message) => Write("DEBUG", sender, message);

        public void Info(object sender, string message) => Write("INFO", sender, message);

        public void Warning(object sender, string message) => Write("WARNING", sender, message);

        /// <summary>
        /// Exception overloads log exception.ToString(), which includes the exception type, message
        /// and stack trace.
        /// </summary>
        public void Warning(object sender, Exception exception) => Write("WARNING", sender, exception.ToString());

        public void Error(object sender, Exception exception) => Write("ERROR", sender, exception.ToString());

        public void Error(object sender, Exception exception, string message) => Write("ERROR", sender, message + ": " + exception);

        /// <summary>
        /// The level text is the enum member's name in upper case; for example,
        /// LogCriteria.Type.Error becomes ERROR.
        /// </summary>
        public void LogClientMsg(object sender, LogCriteria.Type type, Exception exception) => Write(type.ToString().ToUpperInvariant(), sender, exception.ToString());

        public void LogClientMsg(object sender, LogCriteria.Type type, string message) => Write(type.ToString().ToUpperInvariant(), sender, message);

        public void LogClientMsg(object sender, LogCriteria.Type type, Exception exception, string message) => Write(type.ToString().ToUpperInvariant(), sender, message + ": " + exception);

        private static void Write(string level, object sender, string message)
        {
            // A Type sender is used as it is, so static code can pass typeof; any other sender
            // gives its runtime type, and a null sender gives an empty name.
            var source = sender as Type ?? sender?.GetType();
            // Local time with milliseconds, for example "14:03:07.125 ERROR MediumPlayer:
            // message".
            var line = $"{DateTime.Now:HH:mm:ss.fff} {level} {source?.Name}: {message}";
            Console.WriteLine(line);
            Trace.WriteLine(line);
        }
    }
}
