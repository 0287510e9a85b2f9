using System;

namespace Lorvalor.Platform.Common.Types.Modern
{
    /// <summary>
    /// Path of a file; converts to and from its text and to a file URI.
    /// </summary>
    public class FilePath
    {
        private readonly string _path;

        public FilePath(string path)
        {
            _path = path;
        }

        public static implicit operator FilePath(string path)
        {
            return path == null ? null : new FilePath(path);
        }

        public static implicit operator string(FilePath path)
        {
            return path?._path;
        }

        public static implicit operator Uri(FilePath path)
        {
            return path == null ? null : new Uri(path._path);
        }

        public override string ToString()
        {
            return _path;
        }
    }
}
