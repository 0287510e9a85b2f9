using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Lorvalor.Platform.Common.Types.Legacy;
using Lorvalor.Platform.Configuration.Enums.LocalMedia;

namespace Lorvalor.Platform.Configuration.Types.Schedule
{
    /// <summary>
    /// Playlist of the media files found in a local folder.
    /// </summary>
    public class LocalMediaPlaylistSettings<T> : ScheduleSettings<T>
    {
        private readonly LocalMediaPlaylistSettingsContract _contract;

        public LocalMediaPlaylistSettings(string id, string name, string path, PlayLength length, LocalMediaPlaylistSettingsContract contract)
        {
            Id = id;
            Name = name;
            Path = path;
            Length = length;
            _contract = contract;
            Extensions = new LocalMediaExtensions
            {
                { MediaKind.Image, new LocalMediaKindSettings(contract.ImagesEnabled, 0, contract.ImageDuration) },
                { MediaKind.Video, new LocalMediaKindSettings(contract.VideosEnabled, contract.VideoVolume, contract.VideoDuration) }
            };
        }

        /// <summary>
        /// Folder that is scanned.
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// Largest number of files in the playlist.
        /// </summary>
        public int Limit => _contract.Limit;

        public LocalMediaSortStrategy SortStrategy => _contract.SortStrategy;

        public SortDirection SortDirection => _contract.SortDirection;

        /// <summary>
        /// How many levels of subfolders are scanned; 0 scans the folder alone.
        /// </summary>
        public int RecursiveDepth => _contract.RecursiveDepth;

        public Stretch Stretch => _contract.Stretching;

        /// <summary>
        /// How each kind of media plays.
        /// </summary>
        public LocalMediaExtensions Extensions { get; }

        public override List<T> UsedContent => new List<T>();
    }

    /// <summary>
    /// Settings parameters of a local media folder medium.
    /// </summary>
    public class LocalMediaPlaylistSettingsContract
    {
        private int _stretching = (int)Stretch.Uniform;

        public int Limit { get; set; } = 1000;

        public LocalMediaSortStrategy SortStrategy { get; set; } = LocalMediaSortStrategy.Alphabetical;

        public SortDirection SortDirection { get; set; } = SortDirection.Ascending;

        public int RecursiveDepth { get; set; }

        public Stretch Stretching
        {
            get { return (Stretch)_stretching; }
            set { _stretching = (int)value; }
        }

        public bool ImagesEnabled { get; set; } = true;

        /// <summary>
        /// Seconds each image is shown.
        /// </summary>
        public double ImageDuration { get; set; } = 10;

        public bool VideosEnabled { get; set; } = true;

        public double VideoVolume { get; set; } = 1;

        /// <summary>
        /// Seconds each video plays; 0 plays it to its end.
        /// </summary>
        public double VideoDuration { get; set; }
    }

    /// <summary>
    /// How each kind of local media plays.
    /// </summary>
    public class LocalMediaExtensions : Dictionary<MediaKind, LocalMediaKindSettings>
    {
        /// <summary>
        /// The kinds that are played.
        /// </summary>
        public Dictionary<MediaKind, LocalMediaKindSettings> GetPlayableMediaKinds()
        {
            return this.Where(kvp => kvp.Value.Enabled).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        }

        public LocalMediaKindSettings Get(MediaKind kind)
        {
            return this[kind];
        }
    }

    /// <summary>
    /// How one kind of local media plays.
    /// </summary>
    public class LocalMediaKindSettings
    {
        public LocalMediaKindSettings(bool enabled, double volume, double duration)
        {
            Enabled = enabled;
            Volume = volume;
            Duration = duration;
        }

        public bool Enabled { get; }

        public double Volume { get; }

        /// <summary>
        /// Seconds each item plays; 0 or less plays it to its end.
        /// </summary>
        public double Duration { get; }
    }
}
