/*
 * Exception subtype; the wrapping constructor keeps the given exception as InnerException with an
 * empty message.
 */
namespace Lorvalor.Platform.Modules.PlatformInterface.Exceptions {
    #region using

    using System;

    #endregion

    internal class UnableToLoadException : Exception {
        public UnableToLoadException() {}
        public UnableToLoadException(Exception exc) : base(string.Empty, exc) {}
    }
}
