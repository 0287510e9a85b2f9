using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvalor.Platform.Common.Types.Legacy
{
    /// <summary>
    /// Kind of a medium.
    /// </summary>
    public enum MediaKind
    {
        Image,
        Video
    }

    /// <summary>
    /// Maps file extensions to media kinds and MIME types.
    /// </summary>
    public static class MimeTypeConvertor
    {
        private static readonly Tuple<string, MediaKind, string>[] EXTENSIONS =
        {
            Tuple.Create(".jpg", MediaKind.Image, "image/jpeg"),
            Tuple.Create(".jpeg", MediaKind.Image, "image/jpeg"),
            Tuple.Create(".png", MediaKind.Image, "image/png"),
            Tuple.Create(".bmp", MediaKind.Image, "image/bmp"),
            Tuple.Create(".gif", MediaKind.Image, "image/gif"),
            Tuple.Create(".mp4", MediaKind.Video, "video/mp4"),
            Tuple.Create(".avi", MediaKind.Video, "video/x-msvideo"),
            Tuple.Create(".wmv", MediaKind.Video, "video/x-ms-wmv"),
            Tuple.Create(".mov", MediaKind.Video, "video/quicktime"),
            Tuple.Create(".mkv", MediaKind.Video, "video/x-matroska")
        };

        /// <summary>
        /// Every known extension (lower case, with the dot) with its media kind.
        /// </summary>
        public static IEnumerable<Tuple<string, MediaKind>> GetExtensionMediaKind()
        {
            return EXTENSIONS.Select(e => Tuple.Create(e.Item1, e.Item2));
        }

        public static MediaKind MediaKindFromExtension(string extension)
        {
            return Find(extension).Item2;
        }

        public static string MimeTypeFromExtension(string extension)
        {
            return Find(extension).Item3;
        }

        private static Tuple<string, MediaKind, string> Find(string extension)
        {
            return EXTENSIONS.FirstOrDefault(e => e.Item1 == extension?.ToLowerInvariant())
                   ?? throw new ArgumentException("Unknown media extension '" + extension + "'.");
        }
    }
}
