using System.Collections.Generic;
using System.Linq;
using Lorvalor.Platform.Configuration.Interfaces;
using Lorvalor.Platform.Configuration.Types.Content;

namespace Lorvalor.Platform.Configuration.Types.Schedule
{
    /// <summary>
    /// Settings common to every playlist.
    /// </summary>
    public abstract class ScheduleSettings<T> : IContentStructureSettings<T>
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public List<string> Tags { get; set; }

        public List<MediaPlan> MediaPlan { get; set; }

        public PlayLength Length { get; set; }

        public double Transparency { get; set; }

        public double Volume { get; set; } = 1;

        public StaticContentSettings<T> StaticContent { get; set; }

        public FadingSettings Fading { get; set; }

        /// <summary>
        /// A durable playlist is kept by its id and goes on where it stopped when it is used again.
        /// </summary>
        public bool Durable { get; set; }

        /// <summary>
        /// Number of items a durable playlist plays each time it is used.
        /// </summary>
        public int Cut { get; set; }

        public abstract List<T> UsedContent { get; }

        protected static List<T> UsedContentOf(IEnumerable<IContentStructureSettings<T>> items)
        {
            return items?.SelectMany(item => item.UsedContent).ToList() ?? new List<T>();
        }
    }

    /// <summary>
    /// Settings of the transition between playlist items.
    /// </summary>
    public class FadingSettings
    {
    }

    /// <summary>
    /// Playlist that plays its items in the given order.
    /// </summary>
    public class SequencePlaylistSettings<T> : ScheduleSettings<T>
    {
        public SequencePlaylistSettings()
        {
        }

        public SequencePlaylistSettings(string id, string name, List<string> tags, List<IContentStructureSettings<T>> sequence,
            List<MediaPlan> mediaPlan, PlayLength length, FadingSettings fading)
        {
            Id = id;
            Name = name;
            Tags = tags;
            Sequence = sequence;
            MediaPlan = mediaPlan;
            Length = length;
            Fading = fading;
        }

        public List<IContentStructureSettings<T>> Sequence { get; set; } = new List<IContentStructureSettings<T>>();

        public override List<T> UsedContent => UsedContentOf(Sequence);
    }

    /// <summary>
    /// Playlist that plays its items in a shuffled order.
    /// </summary>
    public class ShufflePlaylistSettings<T> : SequencePlaylistSettings<T>
    {
    }

    /// <summary>
    /// Playlist whose order is picked from each item's length, repeat period and priority.
    /// </summary>
    public class DynamicPlaylistSettings<T> : ScheduleSettings<T>
    {
        public List<DynamicContentSettings<T>> PlaylistContent { get; set; } = new List<DynamicContentSettings<T>>();

        public List<string> ExclusiveTags { get; set; }

        public override List<T> UsedContent => UsedContentOf(PlaylistContent.Select(item => item.Content));
    }

    /// <summary>
    /// One item of a dynamic playlist.
    /// </summary>
    public class DynamicContentSettings<T>
    {
        public IContentStructureSettings<T> Content { get; set; }

        public int Priority { get; set; }

        /// <summary>
        /// How long the item plays.
        /// </summary>
        public System.TimeSpan IntervalLength { get; set; }

        /// <summary>
        /// Seconds after which the item should play again.
        /// </summary>
        public double Repeat { get; set; }
    }
}
