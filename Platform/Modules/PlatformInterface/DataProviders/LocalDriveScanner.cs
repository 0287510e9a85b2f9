/*
 * Walks a folder tree on a background task and passes each matching file to a callback. A file
 * matches when its lower-cased extension is in the supported list and its name matches none of the
 * ignored wildcard masks. Recursion stops at the depth limit. Errors are logged per folder or per
 * file rather than thrown, so a failing subfolder does not stop its siblings from being scanned.
 */
namespace Lorvalor.Platform.Modules.PlatformInterface.DataProviders {
    #region using

    using System;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using Lorvalor.Platform.Common.Interfaces;

    #endregion

    internal class LocalDriveScanner {
        private readonly Action<FileInfo> _fileFoundCallback;
        private readonly INiceLogger _logger;
        /// <summary>
        /// The root is level 0, so files from level 0 through this limit are reported; with 0, only
        /// the root folder's own files are reported.
        /// </summary>
        private readonly int _scanDepthLimit;
        /// <summary>
        /// Compared exactly against Path.GetExtension output, lower-cased, so entries need a
        /// leading dot and lower case, for example ".jpg".
        /// </summary>
        private readonly string[] _supportedExtensions;
        private readonly string[] _ignoredPatterns;

        public LocalDriveScanner(
            string[] supportedExtensions,
            string[] ignoredPatterns,
            int scanDepthLimit,
            Action<FileInfo> fileFoundCallback,
            INiceLogger logger) {
            _supportedExtensions = supportedExtensions;
            _ignoredPatterns = ignoredPatterns;
            _scanDepthLimit = scanDepthLimit;
            _fileFoundCallback = fileFoundCallback;
            _logger = logger;
        }

        public Task ScanFolder(string path) {
            // The task completes when the whole tree has been walked; failures inside are logged,
            // not surfaced through the task.
            return Task.Factory.StartNew(() => ScanFolder(path, 0));
        } 

        private void ScanFolder(string path, int level) {
            try {
                if (!Directory.Exists(path)) {
                    _logger?.Warning(this, new DirectoryNotFoundException(path).ToString());
                    return;
                }
                foreach (var name in Directory.GetFiles(path)) {
                    CheckUpFile(name);
                }
                var folders = Directory.GetDirectories(path);                
                if (level >= _scanDepthLimit) {
                    //maximum level of scanning recursion / breaking
                    return;
                }
                //recursion
                foreach (var folder in folders) {
                    ScanFolder(folder, level + 1);
                }
            } catch(IOException io) {
                // IO failures are logged as warnings and any other exception as an error; either
                // way the rest of this folder is skipped, while the parent goes on with its other
                // subfolders.
                _logger?.Warning(this, io);
            } catch(Exception ex) {
                _logger?.Error(this, ex);
            }
        }

        private void CheckUpFile(string filename) {
            try {
                var ext = Path.GetExtension(filename)?.ToLowerInvariant();
                var matchName = Path.GetFileName(filename);
                if (!_supportedExtensions.Contains(ext)) {
                    return;
                }
                // Masks are matched against the file name only, not the path, and
                // case-insensitively through WildCardMatch's default.
                if (PatternMatches(_ignoredPatterns, matchName)) {
                    return;
                }
                var info = new FileInfo(filename);
                _fileFoundCallback.Invoke(info);

            } catch(Exception ex) {
                _logger?.Error(this, ex);
            }

        }

        private bool PatternMatches(string[] ignoredFileMasks, string name) {
            return ignoredFileMasks.Any(wildcard => WildCardMatch(name, wildcard));
        }

        public static string WildCardToRegular(string value) {
            // Escapes the mask, then turns the escaped ? into any single character and the escaped
            // * into any run, and anchors both ends so the whole name must match. Example: "*.tmp"
            // becomes ^.*\.tmp$, which matches "a.TMP" when case is ignored.
            return "^" + Regex.Escape(value).Replace("\\?", ".").Replace("\\*", ".*") + "$";
        }

        public static bool WildCardMatch(string value, string pattern, bool ignoreCase = true) {
            return ignoreCase == false 
              ? Regex.IsMatch(value, WildCardToRegular(pattern)) 
              : Regex.IsMatch(value, WildCardToRegular(pattern), RegexOptions.IgnoreCase);
        }
    }
}
