/*
 * Extends the repeatable schedule controller for durable schedules. Durable schedules count as
 * repeating and end after a set number of content cuts rather than by playlist duration. Each
 * MoveToNextContent raises _cutCounter, and once a durable schedule's counter reaches
 * _schedule.Cut, no further content is prepared and the next playing end reports the end of the
 * schedule. Start first checks that the content prepared last is the schedule's current one. If it
 * is not, it flags the pending result for unloading and prepares the current content instead.
 */
using System;
using System.Reactive;
using System.Windows;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Attributes.Enums;
using Lorvalor.Platform.Configuration.Interfaces;
using Lorvalor.Platform.Configuration.Types;
using Lorvalor.Platform.Modules.Interfaces.Base.Content;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
using Lorvalor.Platform.Modules.PlatformInterface.Content;

namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule
{
    class DurableScheduleController<T>: RepeatableScheduleController<T> where T:IContentSettings, IEquatable<T>
    {
        /// <summary>
        /// Counts moves to next content and is never reset here, so the cut limit applies across
        /// the whole life of the controller.
        /// </summary>
        private int _cutCounter;
        /// <summary>
        /// The last item handed to preparation, compared by reference with the schedule's current
        /// content in Start.
        /// </summary>
        private IContentStructureSettings<T> _preparedContent;
        private bool _refuseContentFlag;

        public override bool RepeatSchedule { get { return base.RepeatSchedule || _schedule.Durable; } }

        public DurableScheduleController(ISchedule<T> schedule, Func<ContentInputs<T>, IContent> prepareContentFunc,
            ILogger logger, Size containerSize) : base(schedule, prepareContentFunc, logger, containerSize)
        {
        }

        [ThreadSafety(SafetyKind.CallableViaDispatcher)]
        public override void Start(PlayLength length)
        {
            if (!ReferenceEquals(_preparedContent, _schedule.CurrentContent))
            {
                _logger.Debug(this, "Odmitl jsem obsah '" + _preparedContent?.Id + "', protoze bych mel prehravat '"+ _schedule?.CurrentContent?.Id + "'.");
                RefusePreparedContent();
                PrepareCurrentContent();
            }

            base.Start(length);
        }

        private void RefusePreparedContent()
        {
            // Set before pushing on the subject; OnContentReadyAndNextRequested reads and clears
            // it, then unloads that one result instead of passing it on.
            _refuseContentFlag = true;
            _moveToNextContentSubj.OnNext(null);
        }

        protected override void OnContentReadyAndNextRequested(Tuple<PreparedContent<T>, object> result)
        {
            if (_refuseContentFlag)
            {
                _refuseContentFlag = false;
                result.Item1.Content.Unload();
                return;
            }

            base.OnContentReadyAndNextRequested(result);
        }

        protected override void MoveToNextContent(PreparedContent<T> preparedContent)
        {
            _cutCounter++;
            base.MoveToNextContent(preparedContent);
        }

        protected override void OnContentPlayingEnded(Unit v = new Unit())
        {
            // Example with Cut = 3: after the third MoveToNextContent the counter is 3, so this
            // ending reports the end instead of moving on; with Cut = 0 the first ending does.
            if (_schedule.Durable && _cutCounter >= _schedule.Cut)
            {
                NotifyEndReached();
                return;
            }
            base.OnContentPlayingEnded(v);
        }

        protected override void ScheduleContentPreparatorPrepareAsync(IContentStructureSettings<T> nextContent, bool hurryUp = false)
        {
            // Uses the same limit as OnContentPlayingEnded; returning early leaves
            // _preparedContent at its last value.
            if (_schedule.Durable && _cutCounter >= _schedule.Cut)
            {
                return;
            }
            _preparedContent = nextContent;
            base.ScheduleContentPreparatorPrepareAsync(nextContent,hurryUp);
        }

        protected override void PlaylistDurationPenaltyCheck()
        {
            // Durable schedules end by cut count, so the duration check is skipped for them.
            if (_schedule.Durable)
            {
                return;
            }
            base.PlaylistDurationPenaltyCheck();
        }
    }
}
