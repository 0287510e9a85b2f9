/*
 * Drives a schedule that starts over when it runs out of content, unless its play length says it
 * ends. Start records when the pass began and checks the end type. ScheduleForward marks the
 * playing item finished and, when the schedule returns no current content and repeating is
 * allowed, resets it. Each reset measures how long the last pass ran. A pass shorter than the
 * minimum earns a penalty that delays the next move to new content once.
 */
using System;
using System.Linq;
using System.Reactive.Linq;

using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Configuration.Interfaces;
using Lorvalor.Platform.Configuration.Types;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
using Lorvalor.Platform.Modules.PlatformInterface.Content;

namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule
{
    /// <summary>
    /// Schedule which repeats, or ends as its play length says.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    class RepeatableScheduleController<T> : ScheduleController<T>
        where T : IContentSettings, IEquatable<T>
    {
        /// <summary>
        /// Start throws for any EndType not in these six; a null play length is accepted.
        /// </summary>
        private static readonly PlayLength.ContentEndedType[] SUPPORTED_CETS = new[]
        {
            PlayLength.ContentEndedType.ParentEnd,
            PlayLength.ContentEndedType.TimeLength,
            PlayLength.ContentEndedType.Forever,
            PlayLength.ContentEndedType.ExactTime,
            PlayLength.ContentEndedType.EndContent,
            PlayLength.ContentEndedType.Loops
        };

        /// <summary>
        /// Time the current pass began. It is set at construction, again in Start, and on each
        /// reset by PlaylistDurationPenaltyCheck.
        /// </summary>
        protected DateTime _startTimestamp = DateTime.Now;
        private static readonly TimeSpan MINIMAL_SCHEDULE_LENGTH = TimeSpan.FromSeconds(3);
        /// <summary>
        /// Extra wait for one move to the next content. PlaylistDurationPenaltyCheck sets it and
        /// RequestMoveToNextContent consumes it.
        /// </summary>
        protected TimeSpan? _penalty;

        public RepeatableScheduleController(ISchedule<T> schedule,
            Func<ContentInputs<T>, IContent> prepareContentFunc,
            ILogger logger, System.Windows.Size containerSize) : base(schedule, prepareContentFunc, logger, containerSize) { }

        /// <summary>
        /// Read by ScheduleForward once the schedule returns no current content, to choose between
        /// resetting the schedule and returning null.
        /// </summary>
        public virtual bool RepeatSchedule
        {
            get
            {
                // A missing play length, Forever, Loops, TimeLength or ExactTime always repeats.
                // ParentEnd repeats only when it has a positive TimeLength; EndContent plays one
                // pass and ends.
                return _playLength == null ||
                       _playLength.EndType == PlayLength.ContentEndedType.Forever ||
                       _playLength.EndType == PlayLength.ContentEndedType.Loops ||
                       (_playLength.EndType == PlayLength.ContentEndedType.ParentEnd
                        && _playLength.TimeLength != null
                        && _playLength.TimeLength.Value.TotalMilliseconds > 0)
                       || _playLength.EndType == PlayLength.ContentEndedType.TimeLength
                       || _playLength.EndType == PlayLength.ContentEndedType.ExactTime;
            }
        }

        public override void Start(PlayLength length)
        {
            if (length != null && SUPPORTED_CETS.All(cet => length.EndType != cet))
                throw new ArgumentException("Unsupported PlayLength EndType");

            _startTimestamp = DateTime.Now;

            base.Start(length);
        }

        /// <summary>
        /// The playing item is reported finished only when the controller holds content, so the
        /// schedule is not advanced before anything has played.
        /// </summary>
        protected override IContentStructureSettings<T> ScheduleForward()
        {
            if (_currentContent != null)
            {
                _schedule.ItemPlayFinished(_schedule.CurrentContent);
            }

            if (_schedule.CurrentContent == null && RepeatSchedule)
            {
                return ResetSchedule();
            }

            return _schedule.CurrentContent;
        }

        /// <summary>
        /// The time since the last start is measured and the start is moved to now. Example: a pass
        /// that lasted 1 s is 2 s short of the 3 s minimum, so the penalty is 2 s. A pass of 3 s or
        /// more leaves any pending penalty as it is.
        /// </summary>
        protected virtual void PlaylistDurationPenaltyCheck()
        {
            var previousTimestamp = _startTimestamp;
            _startTimestamp = DateTime.Now;

            TimeSpan length = _startTimestamp - previousTimestamp;
            if (length < MINIMAL_SCHEDULE_LENGTH)
            {
                _penalty = MINIMAL_SCHEDULE_LENGTH - length;
                _logger?.Warning(this,string.Format("Delka behu schedule ID={0} byla pouze {1} a bude penalizovana {2}.",_schedule.Id,length, _penalty));
            }
        }

        /// <summary>
        /// The penalty is measured before the reset, so the measured length covers the pass that
        /// just ended.
        /// </summary>
        protected virtual IContentStructureSettings<T> ResetSchedule()
        {
            PlaylistDurationPenaltyCheck();
            _schedule.Reset();
            return _schedule.CurrentContent;
        }

        /// <summary>
        /// With a penalty, the base move runs on a timer thread after the delay instead of at once.
        /// </summary>
        protected override void RequestMoveToNextContent()
        {
            if (_penalty == null)
            {
                base.RequestMoveToNextContent();
                return;
            }

            Observable
                .Timer(_penalty.Value) 
                .Subscribe((_) => {
                    base.RequestMoveToNextContent();
                });

                // The delay value was already read for the timer, so clearing it here delays only
                // this one move.
                _penalty = null;
        }
    }
}
