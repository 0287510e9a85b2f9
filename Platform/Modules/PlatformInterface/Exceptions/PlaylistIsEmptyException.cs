/*
 * Plain Exception subtype with no members; only its type carries meaning.
 */
namespace Lorvalor.Platform.Modules.PlatformInterface.Exceptions {
    #region using

    using System;

    #endregion

    public class PlaylistIsEmptyException : Exception {}
}
