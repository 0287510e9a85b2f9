/*
 * Two scheduling pieces live here. DayTimeConstraint answers whether and when something may be
 * scheduled by delegating to functions it is given. LocalMediaPlaylist turns a scanned folder into
 * a sequence of media items. A LocalMediaListProvider scans the folder, and its file list is
 * cached on first use. Current and next items are built from the cached file at the current index.
 * ItemPlayFinished advances the index and signals when the last file has finished. Reset starts a
 * new scan and returns to the first file. Access to the cache is guarded by the list lock, with
 * the index lock always taken inside it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Subjects;

using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Common.Types.Legacy;
using Lorvalor.Platform.Common.Types.Modern;
using Lorvalor.Platform.Configuration.Enums.LocalMedia;
using Lorvalor.Platform.Configuration.Interfaces;
using Lorvalor.Platform.Configuration.Types;
using Lorvalor.Platform.Configuration.Types.Content;
using Lorvalor.Platform.Configuration.Types.Schedule;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.Configuration.Utils;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
using Lorvalor.Platform.Modules.PlatformInterface.Content;
using Lorvalor.Platform.Modules.PlatformInterface.DataProviders;

namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule
{
    /// <summary>
    /// Podminka vycerpani/pouziti muze byt u jednotlivych planovacu deklarovana nebo ne
    /// </summary>
    public class DayTimeConstraint : IScheduleConstraint
    {
        /// <summary>
        /// Receives only the stored plan, not a time, so any time check happens inside the
        /// function.
        /// </summary>
        public delegate bool MediaPlayAllowedDelegate(List<MediaPlan> plan);

        public delegate DateTime NextScheduleHintDelegate(List<MediaPlan> plan);

        private List<MediaPlan> mediaPlan;

        private MediaPlayAllowedDelegate mediaPlanAllowedReference;

        private NextScheduleHintDelegate nextScheduleHintReference;

        public DayTimeConstraint()
        {
        }

        /// <summary>
        /// Constructor for specific media play plan
        /// </summary>
        /// <param name="mediaPlan"></param>
        /// <param name="mediaPlanAllowedReference"></param>
        /// <param name="nextScheduleHintReference"></param>
        public DayTimeConstraint(List<MediaPlan> mediaPlan, MediaPlayAllowedDelegate mediaPlanAllowedReference,
            NextScheduleHintDelegate nextScheduleHintReference)
        {
            this.mediaPlan = mediaPlan;
            this.mediaPlanAllowedReference = mediaPlanAllowedReference;
            this.nextScheduleHintReference = nextScheduleHintReference;
        }

        /// <summary>
        /// Always usable schedule constraint
        /// </summary>
        public static DayTimeConstraint Always
        {
            // Without plan or delegates, CanSchedule returns true and the hint is
            // default(DateTime). Each read returns a new instance.
            get { return new DayTimeConstraint(); }
        }

        /// <summary>
        /// Schedule constraint which lets schedule unusable ever
        /// </summary>
        public static DayTimeConstraint Never
        {
            // The allow delegate always returns false. No hint delegate is set, so the hint is
            // default(DateTime).
            get { return new DayTimeConstraint(null, plan => false, null); }
        }

        public bool CanScheduleNow
        {
            get { return CanSchedule(DateTime.Now); }
        }

        public DateTime NextScheduleValidHint
        {
            get
            {
                if (nextScheduleHintReference == null)
                {
                    return default(DateTime);
                }
                return nextScheduleHintReference(mediaPlan);
            }
        }

        /// <summary>
        /// The result comes from the stored plan alone: with no allow delegate any time is
        /// accepted, otherwise the delegate's answer is returned.
        /// </summary>
        public bool CanSchedule(DateTime dateTime)
        {
            if (mediaPlanAllowedReference == null)
            {
                return true;
            }
            return mediaPlanAllowedReference(mediaPlan);
        }
    }

    public class LocalMediaPlaylist : ScheduleBase<MediumSettings>, ISchedule<MediumSettings>, IContentStructure<MediumSettings>
    {
        /// <summary>
        /// Extensions whose media kind is among the kinds enabled in the settings. They are
        /// computed once and passed to every scan.
        /// </summary>
        readonly string[] _defRequestedExtensions;

        readonly object _currentIndexLock = new object();
        readonly object _listCacheLock = new object();

        /// <summary>
        /// Emits when an item finishes while the index is on the last file.
        /// </summary>
        readonly Subject<Unit> _playlistFinishedSubj = new Subject<Unit>();

        readonly LocalMediaPlaylistSettings<MediumSettings> _settings;
        readonly INiceLogger _logger;

        private FilePath[] _listCache;
        private int _currentIndex;
        private LocalMediaListProvider _listProvider;

        public LocalMediaPlaylist(LocalMediaPlaylistSettings<MediumSettings> settings, INiceLogger logger)
            : base(settings)
        {
            _settings = settings;
            _logger = logger;
            var requestedVideos = settings.Extensions.GetPlayableMediaKinds();
            var extMap = MimeTypeConvertor.GetExtensionMediaKind();
            // The extension map pairs an extension with its media kind. An extension is kept only
            // when its kind is a key of the enabled kinds.
            _defRequestedExtensions = extMap.Where(kvp => requestedVideos.ContainsKey(kvp.Item2)).Select(kvp => kvp.Item1).ToArray();
            ScanForMedia();
            // Setting the index builds the current and next items, which blocks until the first
            // scan returns its list.
            CurrentIndex = 0;
        }

        private int CurrentIndex
        {
            get { return _currentIndex; }
            // CurrentContent and NextContent are recomputed on every change, so they always follow
            // the index. Monitor locks are reentrant, so this setter may run while its caller
            // holds either lock.
            set
            {
                _currentIndex = value;
                CurrentContent = GetContentAhead(0);
                NextContent = GetContentAhead(1);
            }
        }

        #region IContentStructure Members

        public IContentStructureSettings<MediumSettings> CurrentContent { get; private set; }

        public IContentStructureSettings<MediumSettings> NextContent { get; private set; }

        /// <summary>
        /// Unused
        /// </summary>
        public bool Durable { get { return false; } }

        public int Cut { get { return _settings.Cut; } }

        /// <summary>
        /// Unused
        /// </summary>
        public List<MediumSettings> UsedContent
        {
            get { throw new NotSupportedException(); }
        }

        public string MimeType
        {
            get { throw new NotSupportedException(); }
        }

        public Uri MediumUri
        {
            get { throw new NotSupportedException(); }
        }

        #endregion

        #region ISchedule Members


        /// <summary>
        /// Example: with three files and index 2, zero items ahead gives the third file and one
        /// ahead gives null, because 3 &lt;= 2 + 1.
        /// </summary>
        public IContentStructureSettings<MediumSettings> GetContentAhead(int itemsAhead)
        {
            if (itemsAhead < 0)
                throw new ArgumentException();

            return ListCacheAcquired(() =>
            {
                lock (_currentIndexLock)
                {
                    // is there enough items to produce playlist?
                    if (_listCache.Length <= CurrentIndex + itemsAhead)
                        return null;

                    return ContentStructureSettingsFromFilename(CurrentIndex + itemsAhead);
                }
            });
        }

        /// <summary>
        /// The content argument is not read; the index always advances by one. Example: with three
        /// files at index 2, the finish signal fires and the index becomes 3, so CurrentContent
        /// turns null. With no files, the signal fires on every call.
        /// </summary>
        public void ItemPlayFinished(IContentStructureSettings<MediumSettings> content)
        {
            ListCacheAcquired(() =>
            {
                lock (_currentIndexLock)
                {
                    if (CurrentIndex >= _listCache.Length - 1)
                        _playlistFinishedSubj.OnNext(default(Unit));

                    CurrentIndex++;
                }
            });
        }

        public IObservable<Unit> playlistFinishedObs()
        {
            // Subscribers receive only finishes signalled after they subscribe.
            return _playlistFinishedSubj;
        }

        public void Reset()
        {
            // The cache is cleared and the new provider made under one lock, so the next access
            // blocks on the new provider's list instead of serving the stale one. The index lock is
            // taken inside the list lock, in the same order as everywhere else.
            lock (_listCacheLock)
            {
                _listCache = null;

                ScanForMedia();

                lock (_currentIndexLock)
                {
                    CurrentIndex = 0;
                }
            }
        }

        public string SavePlaylistState()
        {
            throw new NotSupportedException();
        }

        public void LoadPlaylistState(string playlistState)
        {
            throw new NotSupportedException();
        }

        public void JumpInTime(TimeSpan time)
        {
            throw new NotSupportedException();
        }

        #endregion

        private void ListCacheAcquired(Action func)
        {
            ListCacheAcquired(() =>
            {
                func();
                return true;
            });
        }

        /// <summary>
        /// The list is fetched lazily under the list lock, so the first caller after a scan waits
        /// for the provider and later callers reuse the cache.
        /// </summary>
        private T ListCacheAcquired<T>(Func<T> func)
        {
            lock (_listCacheLock)
            {
                if (_listCache == null)
                {
                    if (_listProvider == null)
                        throw new InvalidOperationException("The playlist has not been reset. Call reset first!");
                    _listCache = _listProvider.GetListWait();
                }
                    
                return func();
            }
        }

        /// <summary>
        /// Replaces the provider and starts its scan. The cache is not cleared here; Reset clears
        /// it before calling this.
        /// </summary>
        private void ScanForMedia()
        {
            _listProvider = new LocalMediaListProvider(_settings.Path, _settings.Limit,
                _settings.SortStrategy, _settings.SortDirection, _settings.RecursiveDepth,
                _defRequestedExtensions, new[] {"~$*.*"}, _logger);
            _listProvider.RunScanner();
        }

        private IContentStructureSettings<MediumSettings> ContentStructureSettingsFromFilename(int index)
        {
            FilePath filepath;
            lock (_listCacheLock)
            {
                // Callers already hold the list lock; taking it again is allowed because Monitor
                // locks are reentrant.
                filepath = _listCache[index];
            }

            // Ids come from the position, e.g. settings Id "A" and index 4 give "A_4". After a
            // rescan the same id can name a different file.
            var id = _settings.Id + "_" + index;
            return ContentStructureSettingsFromFilename(filepath, id);
        }

        private IContentStructureSettings<MediumSettings> ContentStructureSettingsFromFilename(FilePath filepath, string id)
        {
            // The extension is lowercased so that upper and lower case map to the same kind and
            // MIME type.
            var type = Path.GetExtension(filepath)?.ToLowerInvariant();
            string name = Path.GetFileName(filepath);

            MediaKind kind = MimeTypeConvertor.MediaKindFromExtension(type);
            var stretch = _settings.Stretch;
            string mimeType = MimeTypeConvertor.MimeTypeFromExtension(type);

            double volume = _settings.Extensions.Get(kind).Volume;
            var duration = _settings.Extensions.Get(kind).Duration;

            var playtime = new PlayLength(PlayLength.ContentEndedType.NaturalTimeEnd);
            // A positive duration for the kind becomes a fixed length, e.g. 10 gives 10 s. Zero or
            // less lets the medium end by itself.
            if (duration > 0)
            {
                playtime = new PlayLength(PlayLength.ContentEndedType.TimeLength, TimeSpan.FromSeconds(duration));
            }
            

            var medium = new MediumSettings(id, name, filepath, filepath, null, mimeType, stretch, 0, playtime, null, volume, null);


            return new SimpleContentSettings<MediumSettings>(medium, null, null, 0, 1);
        }
    }
}
