using System;

namespace Lorvalor.Platform.Configuration.Types
{
    /// <summary>
    /// How long content plays: what ends it, and the time length or exact end time that goes
    /// with that.
    /// </summary>
    public class PlayLength
    {
        /// <summary>
        /// What ends the content.
        /// </summary>
        public enum ContentEndedType
        {
            /// <summary>
            /// The medium plays to its natural end.
            /// </summary>
            NaturalTimeEnd,

            /// <summary>
            /// The content ends when what it plays has ended.
            /// </summary>
            EndContent,

            /// <summary>
            /// The content ends after <see cref="TimeLength"/>.
            /// </summary>
            TimeLength,

            /// <summary>
            /// The content ends at <see cref="PreciseEndTime"/>.
            /// </summary>
            ExactTime,

            /// <summary>
            /// The content ends only when its parent ends it.
            /// </summary>
            ParentEnd,

            /// <summary>
            /// The content never ends by itself.
            /// </summary>
            Forever,

            /// <summary>
            /// The content repeats and never ends by itself.
            /// </summary>
            Loops
        }

        public PlayLength(ContentEndedType endType, TimeSpan? timeLength = null)
            : this(endType, timeLength, null)
        {
        }

        private PlayLength(ContentEndedType endType, TimeSpan? timeLength, DateTime? preciseEndTime)
        {
            EndType = endType;
            TimeLength = timeLength;
            PreciseEndTime = preciseEndTime;
        }

        public ContentEndedType EndType { get; }

        public TimeSpan? TimeLength { get; }

        public DateTime? PreciseEndTime { get; }

        /// <summary>
        /// Length that plays for the given number of seconds.
        /// </summary>
        public static PlayLength FromSeconds(double seconds)
        {
            return new PlayLength(ContentEndedType.TimeLength, TimeSpan.FromSeconds(seconds));
        }

        /// <summary>
        /// Length that ends at the given moment.
        /// </summary>
        public static PlayLength FromPreciseTime(DateTime endTime)
        {
            return new PlayLength(ContentEndedType.ExactTime, null, endTime);
        }

        /// <summary>
        /// The same length with another end type.
        /// </summary>
        public PlayLength ReplaceEndType(ContentEndedType endType)
        {
            return new PlayLength(endType, TimeLength, PreciseEndTime);
        }
    }
}
