/*
 * Plays the items of an ISchedule one after another inside a TransitionPresenter that fades
 * between them. Preparing and advancing meet in a ZipLatestTuple, which pairs the preparator's
 * OnPrepared stream with advance requests. A move therefore happens only once the next item is
 * ready and an advance has been asked for, either by Start or by the playing item reporting its
 * end. Each move starts the prepared item, fades to it, stops the previous item and unloads it
 * after the fade completes, then steps the schedule forward and begins preparing the item after
 * that. A null prepared item is treated as the end of the schedule; that end, or the time-over
 * notice from the PlayLengthHandler, raises PlayingEndedObs at most once per controller.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Timers;
using System.Windows;
using System.Windows.Threading;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Attributes.Enums;
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Common.Shared.Ui;
using Lorvalor.Platform.Common.Utils;
using Lorvalor.Platform.Configuration.Interfaces;
using Lorvalor.Platform.Configuration.Types;
using Lorvalor.Platform.Configuration.Types.Log;
using Lorvalor.Platform.Modules.Interfaces.Base;
using Lorvalor.Platform.Modules.Interfaces.Base.Content;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
using Lorvalor.Platform.Modules.PlatformInterface.Content;
using Lorvalor.Platform.Modules.PlatformInterface.Schedule.Transition;

namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule
{
    public class ScheduleController<T> : DispatcherObject, IContent
        where T : IContentSettings, IEquatable<T>
    {
        /// <summary>
        /// Each advance request pushes a null token here; the zip pairs it with the next prepared
        /// item, and the token's value is ignored.
        /// </summary>
        protected readonly Subject<object> _moveToNextContentSubj = new Subject<object>();

        /// <summary>
        /// Exposed as PlayingEndedObs; OnScheduleEnded raises it at most once.
        /// </summary>
        private readonly Subject<Unit> _playingEndedObs = new Subject<Unit>();

        /// <summary>
        /// Raised by NotifyEndReached when a null prepared item arrives; Start routes it to
        /// OnScheduleEnded on the dispatcher.
        /// </summary>
        private readonly Subject<Unit> _scheduleEndReached = new Subject<Unit>();

        protected readonly ILogger _logger;

        /// <summary>
        /// Subscription to the zip of prepared content and advance requests; Unload disposes it so
        /// no further moves are delivered.
        /// </summary>
        private readonly IDisposable _moveToNextContentWhenPreparedDisposable;

        private readonly ScheduleContentPreparator<T> _scheduleContentPreparator;

        private readonly TransitionPresenter _transitionPresenter;

        /// <summary>
        /// Runs queued callbacks on the presenter's next TransitionCompleted, so outgoing content
        /// is unloaded only after its fade has finished.
        /// </summary>
        private readonly When _whenTransitionEnded;

        private bool _isUnloaded;

        /// <summary>
        /// Guards _isUnloaded; Unload checks and sets the flag under this lock so only its first
        /// call proceeds.
        /// </summary>
        private readonly object _isUnloadedLock = new object();

        private bool _mute;

        /// <summary>
        /// Set by OnScheduleEnded and never cleared, so both end paths, the time-over notice and
        /// the end of the schedule, together report the end only once.
        /// </summary>
        private bool _scheduleEnded;

        /// <summary>
        /// Koeficient hlasitosti per IContent
        /// </summary>
        private double _volume = 1.0;

        /// <summary>
        /// The item on screen; null before the first successful move and after Unload.
        /// </summary>
        protected PreparedContent<T> _currentContent;

        protected PlayLength _playLength;

        /// <summary>
        /// Replaced on every Start and disposed in Stop.
        /// </summary>
        private IDisposable _playlistTimeOverDisposable;

        private IDisposable _scheduleEndReachedDisposable;

        /// <summary>
        /// Tracks total play time against _playLength; PlayingTime reads zero while it is null,
        /// such as after Stop.
        /// </summary>
        protected PlayLengthHandler _playlistTimeOverHandler;

        protected readonly ISchedule<T> _schedule;

        /// <summary>
        /// Display prvek() naplanovaneho obsahu.
        /// </summary>
        public UIElement Display
        {
            get { return _transitionPresenter; }
        }

        /// <summary>
        /// Je schedule uvolneno
        /// </summary>
        public bool IsUnloaded
        {
            get
            {
                lock (_isUnloadedLock)
                {
                    return _isUnloaded;
                }
            }

            private set
            {
                lock (_isUnloadedLock)
                {
                    _isUnloaded = value;
                }
            }
        }

        /// <summary>
        /// Uciti IContent
        /// </summary>
        public virtual bool IsMuted
        {
            get { return _mute; }
            // The controller keeps the flag so that content prepared later is muted too: it is
            // passed to PrepareAsync and set again in MoveToNextContentImpl.
            set
            {
                _mute = value;
                if (_currentContent?.Content != null)
                {
                    _currentContent.Content.IsMuted = value;
                }
            }
        }

        public TimeSpan PlayingTime
        {
            get { return _playlistTimeOverHandler?.RunningTime ?? TimeSpan.FromSeconds(0); }
        }

        /// <summary>
        /// Koeficient hlasitosti IContent, 1 = 100 %
        /// </summary>
        public virtual double Volume
        {
            get { return _volume; }
            // The stored value is the controller's own factor; the content receives it multiplied
            // by schedule.Volume, so 0.5 here with a schedule volume of 0.8 gives the content 0.4.
            set
            {
                _volume = value;
                if (_currentContent?.Content != null)
                {
                    _currentContent.Content.Volume = CalculateVolume(_volume, _schedule);
                }
            }
        }

        public IObservable<Unit> PlayingEndedObs
        {
            get { return _playingEndedObs; }
        }

        [ThreadSafety(SafetyKind.ThrowExceptOnBackgroundThread)]
        public ScheduleController(ISchedule<T> schedule,
            Func< ContentInputs<T>, IContent> getContentFuncReadyMethod,
            ILogger logger,
            Size containerSize)
        {
            // Must run on the dispatcher thread, because the presenter and the transition are WPF
            // objects created right below.
            Defensive.VerifyMainThread();

            _schedule = schedule;
            _logger = logger;

            _transitionPresenter = new TransitionPresenter
            {
                Transition = new FadeTransition
                {
                    Duration = new Duration(TRANSITION_LENGTH)
                }
            };

            // Attaches to the presenter's TransitionCompleted event by its name.
            _whenTransitionEnded = new When(_transitionPresenter, "TransitionCompleted");

            _scheduleContentPreparator = new ScheduleContentPreparator<T>(getContentFuncReadyMethod, containerSize, logger);

            // Whichever side arrives first is held until the other side arrives. The zip is
            // subscribed before the first preparation is requested, so the item prepared here
            // waits until Start requests the first advance.
            var zipLatest = new ZipLatestTuple<PreparedContent<T>, object>(_scheduleContentPreparator.OnPrepared,_moveToNextContentSubj);
            _moveToNextContentWhenPreparedDisposable = zipLatest.Subscribe(OnContentReadyAndNextRequested);
            
            PrepareCurrentContent();
        }

        /// <summary>
        /// </summary>
        /// <param name="length">Playlist max delka</param>
        [ThreadSafety(SafetyKind.ThrowExceptOnBackgroundThread)]
        public virtual void Start(PlayLength length)
        {
            VerifyAccess();
            try
            {
                // The length is stored even when the controller is already unloaded.
                _playLength = length;

                if (IsUnloaded)
                {
                    return;
                }

                // A handler left by an earlier Start is stopped and unloaded before it is
                // replaced.
                _playlistTimeOverHandler?.Stop();
                _playlistTimeOverHandler?.Unload();

                _playlistTimeOverHandler = new PlayLengthHandler(_playLength, (INiceLogger)_logger);
                // The end notice may arrive on another thread, so it is marshalled to the
                // dispatcher. A subscription left by an earlier Start is released first.
                _playlistTimeOverDisposable?.Dispose();
                _playlistTimeOverDisposable = _playlistTimeOverHandler.EndedObs.Subscribe(_ =>
                        Dispatcher.CheckedInvoke(OnScheduleEnded)
                    );

                // Started with an empty list of extra observables.
                _playlistTimeOverHandler.Start(new List<IObservable<Unit>>());
                _scheduleEndReachedDisposable?.Dispose();
                _scheduleEndReachedDisposable = _scheduleEndReached.Subscribe(_ => Dispatcher.CheckedInvoke(OnScheduleEnded));
                // Pairs with the item prepared in the constructor, or with a later one, to show
                // the first item.
                RequestMoveToNextContent();
            }
            catch (Exception ex)
            {
                _logger?.LogClientMsg(this, LogCriteria.Type.Error, ex);
            }
        }

        [ThreadSafety(SafetyKind.ThrowExceptOnBackgroundThread)]
        public virtual void Unload()
        {
            VerifyAccess();
            // The flag is tested and set in one locked block, so a second or concurrent call
            // returns without unloading twice.
            lock (_isUnloadedLock)
            {
                if (IsUnloaded)
                {
                    return;
                }

                IsUnloaded = true;
            }

            // The current item is unloaded at once, without waiting for a transition.
            UnloadContent(_currentContent);
            _currentContent = null;

            // Disposing the preparator and the zip subscription stops any pending preparation from
            // triggering another move.
            _scheduleContentPreparator.Dispose();
            _moveToNextContentWhenPreparedDisposable.Dispose();
            _playlistTimeOverHandler?.Unload();

        }

        [ThreadSafety(SafetyKind.ThrowExceptOnBackgroundThread)]
        public virtual void Stop()
        {
            // Does nothing after Unload.
            if (IsUnloaded)
            {
                return;
            }

            // Clearing the handler makes PlayingTime read zero.
            _playlistTimeOverHandler?.Stop();
            _playlistTimeOverHandler = null;

            _playlistTimeOverDisposable?.Dispose();
            _playlistTimeOverDisposable = null;

            if (_currentContent?.Content != null)
            {
                _currentContent.Content.Stop();
                var currentContent = _currentContent; // Aby si to nerebindoval na null
                // The item is stopped now, but it is unloaded only when the presenter next reports
                // a completed transition.
                _whenTransitionEnded.Do(() => UnloadContent(currentContent));
            }
        }

        /// <summary>
        /// Spocita hlasitost pro Content.
        /// </summary>
        private static double CalculateVolume(double volume, ISchedule<T> schedule)
        {
            return volume * schedule.Volume;
        }

        /// <summary>
        /// Unloadne Content.
        /// </summary>
        [ThreadSafety(SafetyKind.ThrowExceptOnBackgroundThread)]
        private static void UnloadContent(PreparedContent<T> content)
        {
            // A null item, or one without details, is skipped.
            if (content?.ContentDetails != null)
            {
                content.Content.Unload();
            }
        }

        protected virtual void OnContentReadyAndNextRequested(Tuple<PreparedContent<T>, object> result)
        {
            var preparedContent = result.Item1;
            // The zip may fire on the preparator's thread, so the move is queued on the
            // dispatcher. The second tuple item is only the advance token.
            Dispatcher?.BeginInvoke(new Action(() => MoveToNextContent(preparedContent)));
        }

        protected void PrepareCurrentContent()
        {
            IContentStructureSettings<T> content = _schedule?.CurrentContent;

            // hurryUp is true only for this first preparation.
            ScheduleContentPreparatorPrepareAsync(content, true);
        }

        [ThreadSafety(SafetyKind.ThrowExceptOnBackgroundThread)]
        protected virtual void OnScheduleEnded()
        {
            // A repeated end notice, from either the time-over handler or the schedule end,
            // returns here.
            VerifyAccess();
            if (_scheduleEnded)
            {
                return;
            }

            try
            {
                _scheduleEnded = true;
                _playingEndedObs.OnNext(default(Unit));
            }
            catch (Exception ex)
            {
                _logger?.LogClientMsg(this, LogCriteria.Type.Error, ex);
            }
        }

        /// <summary>
        /// Je predstihnuty obsah v moment, kdy prechazime na jiny obsah
        /// a zaroven je hotovy s prehravanim.
        /// </summary>
        [ThreadSafety(SafetyKind.BackgroundThreadNotSupported)]
        [ThreadSafety(SafetyKind.WorksButNotTested)]
        protected virtual void OnContentPlayingEnded(Unit v = new Unit())
        {
            // The item's own end only requests an advance. The zip then waits until the next item
            // has been prepared.
            RequestMoveToNextContent();
        }

        /// <summary>
        /// Prejde na dalsi obsah automaticky.
        /// </summary>
        [ThreadSafety(SafetyKind.ThreadSafe, "Neobsahuje zadny konstrukt, ktery by vyzadoval volani hlavniho vlakna, presto je vzdy volano v hlavnim vlakne.")]
        protected virtual void MoveToNextContent(PreparedContent<T> preparedContent)
        {
            // A null prepared item means the schedule has nothing left. The end is signalled, and
            // the schedule is neither stepped forward nor asked for another preparation.
            if (preparedContent == null)
            {
                ((INiceLogger)_logger).Debug(this, "Bylo dosazeno konce playlistu.");
                NotifyEndReached();
                return;
            }

            try
            {
                // Subscribed before the item starts, so its end triggers the next advance.
                preparedContent.Content.PlayingEndedObs.Subscribe(OnContentPlayingEnded);

                // The old item is passed in before _currentContent is overwritten, so the
                // implementation can stop it and unload it after the fade.
                MoveToNextContentImpl(_currentContent, preparedContent);
                _currentContent = preparedContent;
            }
            catch (Exception ex)
            {
                _logger?.LogClientMsg(this, LogCriteria.Type.Error, ex);
                // On failure another advance is requested rather than staying on the item that
                // failed. With nothing shown yet, ScheduleForward would not move past it, so the
                // failed item is marked played here.
                if (_currentContent == null)
                {
                    _schedule.ItemPlayFinished(_schedule.CurrentContent);
                }
                RequestMoveToNextContent();
            }

            // Runs after both success and failure. For a schedule A, B, C: A was prepared in the
            // constructor, and Start shows A. This step then sees _currentContent set to A, so it
            // marks A finished, the schedule's current item becomes B, and B is prepared while A
            // plays.
            ScheduleForwardAndPrepare();
        }

        protected virtual void ScheduleForwardAndPrepare()
        {
            IContentStructureSettings<T> nextContent = ScheduleForward();

            ScheduleContentPreparatorPrepareAsync(nextContent);
        }

        protected virtual void NotifyEndReached()
        {
            _scheduleEndReached.OnNext(default(Unit));
        }

        protected virtual void RequestMoveToNextContent()
        {
            _moveToNextContentSubj.OnNext(null);
        }

        protected virtual IContentStructureSettings<T> ScheduleForward()
        {
            // Before any item has been shown, this returns the schedule's current item without
            // advancing, so the first item is not skipped.
            if (_currentContent != null)
            {
                _schedule.ItemPlayFinished(_schedule.CurrentContent);
            }

            return _schedule.CurrentContent;
        }

        protected virtual void ScheduleContentPreparatorPrepareAsync(IContentStructureSettings<T> nextContent, bool hurryUp = false)
        {
            // Passes the controller's own volume factor, not the one combined with
            // schedule.Volume; the combined value is applied in MoveToNextContentImpl.
            _scheduleContentPreparator.PrepareAsync(nextContent, Volume, IsMuted,  hurryUp);
        }

        [ThreadSafety(SafetyKind.ThrowExceptOnBackgroundThread)]
        private void MoveToNextContentImpl(PreparedContent<T> currentContent, PreparedContent<T> followingContent)
        {
            VerifyAccess();

            // After Unload the move is dropped silently, and the old item is neither stopped nor
            // unloaded here.
            if (IsUnloaded)
            {
                return;
            }

            if (followingContent?.ContentDetails == null || followingContent.Content == null)
            {
                // MoveToNextContent catches this exception, logs it and requests another advance.
                throw new ArgumentNullException("Predchystany obsah nesmi byt null.");
            }

            try
            {
                if (followingContent?.Content?.Display != null)
                {
                    // The display is staged by the presenter away from the visible position until
                    // Advance.
                    _transitionPresenter.SetFollowingContent(followingContent.Content.Display);
                }

                // The item is started before Advance, so it is already running when the fade
                // begins.
                followingContent.Content.Start(followingContent.ContentDetails?.Length);
                _transitionPresenter.Advance();

                // Pokud to je tu narychlo na posledni chvili
                followingContent.Content.Volume = CalculateVolume(_volume, _schedule);

                followingContent.Content.IsMuted = IsMuted;
            }
            catch (InvalidOperationException ex)
            {
                // je to legalni
                ((INiceLogger)_logger)?.Error(this, ex);
            }
            catch (Exception ex)
            {
                ((INiceLogger)_logger)?.Error(this, ex, "ScheduleController MoveToNextContentImpl");
            }

            // Asynchronni unload
            if (currentContent?.Content != null)
            {
                currentContent.Content.Stop();
                _whenTransitionEnded.Do(() => UnloadContent(currentContent));
            }

            // The caller has not yet reassigned _currentContent, so this names the item being
            // replaced.
            _logger?.LogClientMsg(this, LogCriteria.Type.Info, "Old content: " + _currentContent?.ContentDetails?.Name + " -> New content: " + followingContent?.ContentDetails?.Name);
        }

        #region private

        /// <summary>
        /// Fade duration handed to the FadeTransition in the constructor.
        /// </summary>
        private static readonly TimeSpan TRANSITION_LENGTH = TimeSpan.FromMilliseconds(250);

        #endregion private
    }
}
