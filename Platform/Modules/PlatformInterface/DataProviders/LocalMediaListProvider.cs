/*
 * Builds a bounded, ordered list of media file paths from a folder scan. RunScanner picks a list
 * type by the sort strategy, wires it to a LocalDriveScanner callback and starts the scan;
 * GetListWait then blocks until the scan ends and returns the kept paths. Sorted lists keep the
 * first capacity entries by file name, last write time or size in the chosen direction. The random
 * list keeps a random sample of up to capacity files in random order. Inserts lock because the
 * scanner's callback fills the lists from a background task.
 */
namespace Lorvalor.Platform.Modules.PlatformInterface.DataProviders {
    #region using

    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Lorvalor.Platform.Common.Interfaces;
    using Lorvalor.Platform.Common.Types.Modern;
    using Lorvalor.Platform.Configuration.Enums.LocalMedia;

    #endregion

    internal class LocalMediaListProvider {
        private readonly int _capacity;
        private readonly string _path;
        private readonly string[] _requestedFileExtensions;
        private readonly string[] _ignoredFileMasks;
        private readonly INiceLogger _logger;
        private readonly int _scanDepthLimit;
        private readonly SortDirection _sortDirection;
        private readonly LocalMediaSortStrategy _strategy;

        private interface ISpecialList<T> {
            T[] ToArray();
        }

        /// <summary>
        /// Set by whichever Create method RunScanner calls; it stays null until then.
        /// </summary>
        private ISpecialList<FilePath> _list;
        private Task _scannerTask;

        public LocalMediaListProvider() { }

        public LocalMediaListProvider(
            string path, 
            int capacity, 
            LocalMediaSortStrategy strategy,
            SortDirection sortDirection, 
            int scanDepthLimit,
            string[] requestedFileExtensions,
            string[] ignoredFileMasks,
            INiceLogger logger) : this() {
            _path = path;
            _capacity = capacity;
            _strategy = strategy;
            _sortDirection = sortDirection;
            _scanDepthLimit = scanDepthLimit;
            _requestedFileExtensions = requestedFileExtensions;
            _ignoredFileMasks = ignoredFileMasks;
            _logger = logger;
        }

        /// <summary>
        /// Returns null if RunScanner has not been called; otherwise it blocks the caller until the
        /// scan task finishes, then copies out what the list kept.
        /// </summary>
        public FilePath[] GetListWait() {
            if(_scannerTask == null) {
                return null;
            }
            _scannerTask.Wait();
            return _list.ToArray();
        }

        /// <summary>
        /// Calling this again starts a new scan with a fresh list, replacing the previous list and
        /// task.
        /// </summary>
        public void RunScanner() {
            switch(_strategy) {
                case LocalMediaSortStrategy.Alphabetical:
                    _scannerTask = CreateAlphabeticalListAndRunScanner();
                    break;
                case LocalMediaSortStrategy.LastChange:
                    _scannerTask = CreateLastChangeListAndRunScanner();
                    break;
                case LocalMediaSortStrategy.FileSize:
                    _scannerTask = CreateSizeListAndRunScanner();
                    break;
                case LocalMediaSortStrategy.Random:
                    _scannerTask = CreateRandomListAndRunScanner();
                    break;
                default:
                    throw new ArgumentException("Unknown enum value.");
            }
        }

        private Task CreateAlphabeticalListAndRunScanner() {
            var list = new SelfSortingList<string, FilePath>(_capacity, _sortDirection);
            _list = list;
            var scanner = new LocalDriveScanner(_requestedFileExtensions, _ignoredFileMasks, _scanDepthLimit, info => {
                // The key is the bare file name, so files of the same name in different folders
                // sort next to each other; the stored value is the full path.
                list.Insert(info.Name, info.FullName);
            }, _logger);

            return scanner.ScanFolder(_path);
        }

        private Task CreateLastChangeListAndRunScanner() {
            var list = new SelfSortingList<DateTime, FilePath>(_capacity, _sortDirection);
            _list = list;
            var scanner = new LocalDriveScanner(_requestedFileExtensions, _ignoredFileMasks, _scanDepthLimit, info => {
                list.Insert(info.LastWriteTime, info.FullName);
            }, _logger);

            return _scannerTask = scanner.ScanFolder(_path);
        }

        private Task CreateSizeListAndRunScanner() {
            var list = new SelfSortingList<long, FilePath>(_capacity, _sortDirection);
            _list = list;
            var scanner = new LocalDriveScanner(_requestedFileExtensions, _ignoredFileMasks, _scanDepthLimit, info => {
                list.Insert(info.Length, info.FullName);
            }, _logger);

            return _scannerTask = scanner.ScanFolder(_path);
        }

        private Task CreateRandomListAndRunScanner() {
            var list = new SelfShufflingList<FilePath>(_capacity);
            _list = list;
            var scanner = new LocalDriveScanner(_requestedFileExtensions, _ignoredFileMasks, _scanDepthLimit, info => {
                list.Insert(info.FullName);
            }, _logger);

            return _scannerTask = scanner.ScanFolder(_path);
        }

        /// <summary>
        /// Combines an inside-out shuffle with reservoir sampling. While the array has room, each
        /// new value lands in a random slot and the value it displaces moves to the end. Once full,
        /// the n-th value (counting from 1) replaces a random slot with chance capacity/n, so each
        /// value seen ends up kept with equal chance. Example with capacity 2: the third insert
        /// draws 0 to 2; a 2 discards it (1/3), and 0 or 1 replaces that slot, so it is kept with
        /// chance 2/3.
        /// </summary>
        private class SelfShufflingList<T> : ISpecialList<T> {
            private readonly T[] _list;
            private readonly object _listLock = new object();
            private readonly Random _randomGenerator;
            /// <summary>
            /// Counts every insert, including discarded ones, so it exceeds the array length once
            /// more files than capacity have been seen.
            /// </summary>
            private volatile int _insertedCount;

            public SelfShufflingList(int capacity) {
                lock(_listLock) {
                    _list = new T[capacity];
                }
                // Seeded from the clock's current millisecond, a value from 0 to 999.
                _randomGenerator = new Random(DateTime.Now.Millisecond);
            }

            public void Insert(T value) {
                lock(_listLock) {
                    // Draws from 0 to _insertedCount inclusive; a draw at or past the array length
                    // means a full array and a discarded value.
                    var nextIndex = _randomGenerator.Next(_insertedCount + 1);
                    if(nextIndex >= _list.Length) {
                        _insertedCount++;
                        return;
                    }
                    // Only reachable while the array still has room, because a full array makes
                    // this index at least the length; the value is simply appended.
                    if (nextIndex == _insertedCount) {
                        _list[_insertedCount] = value;
                        _insertedCount++;
                        return;
                    }
                    // While there is room, the displaced value moves to the next free slot; once
                    // the array is full, it is overwritten and so drops out of the sample.
                    if (_insertedCount < _list.Length) {
                        _list[_insertedCount] = _list[nextIndex];
                    }
                    _list[nextIndex] = value;
                    _insertedCount++;
                }
            }

            public T[] ToArray() {
                // Reads without the lock, so a call during a scan can see a partly filled array;
                // GetListWait only reads after the scan task has ended.
                var size = Math.Min(_list.Length, _insertedCount);
                if(size <= 0) {
                    return new T[0];
                }
                return _list.Take(size).ToArray();
            }
        }

        /// <summary>
        /// Keeps at most capacity entries sorted by key through insertion: each insert walks from
        /// the last entry leftward, shifts entries that must come after the new key one slot right,
        /// and drops whatever falls off the end. Example, ascending, capacity 3, holding 1,3,5:
        /// inserting 2 drops 5, moves 3 right and stores 2 at slot 1, giving 1,2,3.
        /// </summary>
        private class SelfSortingList<T1, T2> : ISpecialList<T2> where T1 : IComparable {
            private readonly KeyValuePair<T1, T2>[] _list;
            private readonly object _listLock = new object();
            private readonly SortDirection _sortDirection;
            /// <summary>
            /// -1 means empty; it grows by one per insert until it reaches capacity - 1 and then
            /// stays there.
            /// </summary>
            private volatile int _lastItemIndex = -1;

            public SelfSortingList(int capacity, SortDirection sortDirection) {
                lock(_listLock) {
                    _list = new KeyValuePair<T1, T2>[capacity];
                }
                _sortDirection = sortDirection;
            }

            public void Insert(T1 key, T2 value) {
                lock(_listLock) {
                    var newItem = new KeyValuePair<T1, T2>(key, value);
                    for(var i = _lastItemIndex; i >= -1; i--) {
                        if((i == -1) || !MustMoveRight(_list[i].Key.CompareTo(key), _sortDirection)) {
                            // When the array is full and the new key ranks after every entry, i is
                            // the last slot and the new entry is dropped; with capacity 0, i is -1
                            // and equals length - 1, so nothing is stored.
                            if(i != (_list.Length - 1)) {
                                _list[i + 1] = newItem; /*storing value*/
                            }
                            if(_lastItemIndex != (_list.Length - 1)) {
                                _lastItemIndex++;
                            }
                            return; /*finish*/
                        }
                        // The last entry of a full array is not copied anywhere, which drops it to
                        // make room.
                        if(i == (_list.Length - 1)) {
                            continue; /*the end of the array*/
                        }
                        _list[i + 1] = _list[i]; /*moving right*/
                    }
                    if(_lastItemIndex != (_list.Length - 1)) {
                        _list[++_lastItemIndex] = newItem;
                    }
                }
            }

            public KeyValuePair<T1, T2>[] ToKvpArray() {
                lock(_listLock) {
                    return _list.Take(_lastItemIndex + 1).ToArray();
                }
            }

            public T2[] ToArray() {
                return ToKvpArray().Select(s => s.Value).ToArray();
            }

            /// <summary>
            /// Ascending shifts entries greater than the new key and descending shifts smaller
            /// ones; equal keys never shift, so an equal key inserted later lands after the earlier
            /// ones.
            /// </summary>
            private static bool MustMoveRight(int compareTo, SortDirection sortDirection) {
                return sortDirection == SortDirection.Ascending
                  ? compareTo > 0
                  : compareTo < 0;
            }
        }
    }
}
