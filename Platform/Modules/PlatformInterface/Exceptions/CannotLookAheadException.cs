/*
 * NotSupportedException subtype with no added members; only its type distinguishes it.
 */
namespace Lorvalor.Platform.Modules.PlatformInterface.Exceptions {
    #region using

    using System;

    #endregion

    public class CannotLookAheadException : NotSupportedException {}
}
