/*
 * Forwards event-bus messages to callback properties, always on this object's Dispatcher. The
 * constructor subscribes once per event type through DispatchedSafelySubscribe. Each subscription
 * hands the event to the Dispatcher, calls the matching callback if one is set, and logs any
 * exception instead of rethrowing it. A screensaver event is turned into a switch to a fixed
 * target. Dispose releases all seven subscriptions.
 */
namespace Lorvalor.Platform.Modules.Controllers.Modern
{
    using System;
    using System.Windows.Threading;

    using Lorvalor.Platform.Common.Interfaces;
    using Lorvalor.Platform.Common.Shared.Ui;
    using Lorvalor.Platform.Modules.Events;
    using Lorvalor.Platform.Modules.Events.Events;

    internal class GlobalEventsController : DispatcherObject, IDisposable
    {
        private readonly IDisposable _createTargetEventDisp;
        private readonly IDisposable _destroyTargetEventDisp;

        private readonly INiceLogger _logger;
        private readonly IDisposable _playbackPlayEventDisp;
        private readonly IDisposable _playbackStopEventDisp;

        private readonly IDisposable _screensaverEventDisp;
        private readonly IDisposable _showTargetEventDisp;
        private readonly IDisposable _switchTargetEventDisp;

        /// <summary>
        /// Callbacks can be assigned at any time after construction, because each subscription
        /// lambda reads the property when an event arrives; an unset callback means that event is
        /// silently dropped.
        /// </summary>
        public Action<SwitchTargetEvent> SwitchTarget { get; set; }
        public Action<ShowTargetEvent> ShowTarget { get; set; }
        public Action<CreateTargetEvent> CreateTarget { get; set; }
        public Action<DestroyTargetEvent> DestroyTarget { get; set; }

        public Action<PlaybackPlayEvent> PlaybackPlay { get; set; }
        public Action<PlaybackStopEvent> PlaybackStop { get; set; }

        public GlobalEventsController(INiceLogger logger)
        {
            this._logger = logger;

            this._switchTargetEventDisp = this.DispatchedSafelySubscribe<SwitchTargetEvent>((e) => { this.SwitchTarget?.Invoke(e); });
            this._showTargetEventDisp = this.DispatchedSafelySubscribe<ShowTargetEvent>((e) => { this.ShowTarget?.Invoke(e); });
            this._createTargetEventDisp = this.DispatchedSafelySubscribe<CreateTargetEvent>((e) => { this.CreateTarget?.Invoke(e);});
            this._destroyTargetEventDisp = this.DispatchedSafelySubscribe<DestroyTargetEvent>((e) => { this.DestroyTarget?.Invoke(e);});
            this._playbackPlayEventDisp = this.DispatchedSafelySubscribe<PlaybackPlayEvent>((e) => { this.PlaybackPlay?.Invoke(e); });
            this._playbackStopEventDisp = this.DispatchedSafelySubscribe<PlaybackStopEvent>((e) => { this.PlaybackStop?.Invoke(e); });
            // No screensaver callback is exposed: the event reuses SwitchTarget with a fixed
            // target name, so nothing happens while SwitchTarget is unset.
            this._screensaverEventDisp = this.DispatchedSafelySubscribe<ScreensaverEvent>((e) =>
            {
                this.SwitchTarget?.Invoke(new SwitchTargetEvent("display1.primary"));
            });
        }

        /// <summary>
        /// Only the bus subscriptions are released; the callback properties keep their delegates.
        /// </summary>
        public void Dispose()
        {
            this._switchTargetEventDisp?.Dispose();
            this._showTargetEventDisp?.Dispose();
            this._createTargetEventDisp?.Dispose();
            this._destroyTargetEventDisp?.Dispose();
            this._playbackPlayEventDisp?.Dispose();
            this._playbackStopEventDisp?.Dispose();
            this._screensaverEventDisp?.Dispose();
        }

        /// <summary>
        /// The bus delivers on the current-thread scheduler, and the handler then moves to this
        /// object's Dispatcher. The try/catch sits inside the dispatched delegate, so a throwing
        /// callback is logged there instead of escaping into the Dispatcher.
        /// </summary>
        private IDisposable DispatchedSafelySubscribe<T>(Action<T> action) where T : BaseEvent
        {
            return EventBus.Instance.SubscribeToEvent<T>(
                SubscribingModules.All,
                System.Reactive.Concurrency.Scheduler.CurrentThread,
                (e) => this.Dispatcher.CheckedInvoke(() =>
                           {
                               try
                               {
                                   action?.Invoke(e);
                               }
                               catch (Exception exception)
                               {
                                   this._logger?.Error(this, exception, "T");
                               }
                           }));
        }
    }
}
