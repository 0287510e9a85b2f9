using System;
using Lorvalor.Platform.Configuration.Interfaces;
using Lorvalor.Platform.Configuration.Types.Content;

namespace Lorvalor.Platform.Configuration.Types.Settings
{
    /// <summary>
    /// Content that plays on a target from <see cref="StartTime"/> to <see cref="EndTime"/>;
    /// where tasks overlap, the one of higher priority plays.
    /// </summary>
    public class ContentTaskSettings : IEquatable<ContentTaskSettings>
    {
        public ContentTaskSettings(DateTime startTime, DateTime endTime, int priority, string target, IContentStructureSettings<MediumSettings> content)
        {
            StartTime = startTime;
            EndTime = endTime;
            Priority = priority;
            Target = target;
            Content = content;
        }

        public DateTime StartTime { get; }

        public DateTime EndTime { get; }

        public int Priority { get; }

        /// <summary>
        /// Name of the target, for example "display1.primary".
        /// </summary>
        public string Target { get; }

        public IContentStructureSettings<MediumSettings> Content { get; }

        public bool HasHigherPriority(ContentTaskSettings other)
        {
            return Priority > other.Priority;
        }

        public bool Equals(ContentTaskSettings other)
        {
            return other != null && GetType() == other.GetType() && StartTime == other.StartTime && EndTime == other.EndTime
                   && Priority == other.Priority && Target == other.Target && Equals(Content, other.Content);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ContentTaskSettings);
        }

        public override int GetHashCode()
        {
            return StartTime.GetHashCode() ^ EndTime.GetHashCode() ^ Priority ^ (Target ?? string.Empty).GetHashCode();
        }
    }

    /// <summary>
    /// A gap between tasks: nothing is shown, and its content ends at the end of the gap.
    /// </summary>
    public class EmptyTaskSettings : ContentTaskSettings
    {
        public EmptyTaskSettings(DateTime startTime, DateTime endTime, string target)
            : base(startTime, endTime, int.MinValue, target,
                new SimpleContentSettings<MediumSettings>(null) { Length = PlayLength.FromPreciseTime(endTime) })
        {
        }
    }
}
