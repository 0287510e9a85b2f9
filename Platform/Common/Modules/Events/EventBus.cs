using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Lorvalor.Platform.Modules.Events
{
    /// <summary>
    /// In-process event bus: every subscriber of an event's type gets each event of that type sent
    /// after it subscribed, on the sender's thread unless it names a scheduler.
    /// </summary>
    public class EventBus
    {
        private static readonly object INSTANCE_LOCK = new object();
        private static EventBus _instance;

        /// <summary>
        /// Not synchronized: each sender delivers on its own thread and holds no lock while the
        /// subscribers run, so a subscriber may wait for another thread that sends events too.
        /// </summary>
        private readonly Subject<BaseEvent> _events = new Subject<BaseEvent>();

        protected EventBus()
        {
        }

        public static EventBus Instance
        {
            get
            {
                lock (INSTANCE_LOCK)
                {
                    return _instance ?? (_instance = new EventBus());
                }
            }
        }

        /// <summary>
        /// Subscribes to events of type <typeparamref name="T"/>; disposing the result ends the
        /// subscription.
        /// </summary>
        public IDisposable SubscribeToEvent<T>(SubscribingModules modules, Action<T> action) where T : BaseEvent
        {
            return _events.OfType<T>().Subscribe(action);
        }

        /// <summary>
        /// Subscribes to events of type <typeparamref name="T"/>, handled on the given scheduler.
        /// </summary>
        public IDisposable SubscribeToEvent<T>(SubscribingModules modules, IScheduler scheduler, Action<T> action) where T : BaseEvent
        {
            return _events.OfType<T>().ObserveOn(scheduler).Subscribe(action);
        }

        public void SendEvent(BaseEvent e)
        {
            _events.OnNext(e);
        }

        /// <summary>
        /// Sends an event, naming who sends it, for which module and in which version.
        /// </summary>
        public void SendEvent(string sender, string module, string version, BaseEvent e)
        {
            SendEvent(e);
        }

        public void Publish(BaseEvent e)
        {
            SendEvent(e);
        }
    }

    /// <summary>
    /// Base of every event sent over the <see cref="EventBus"/>.
    /// </summary>
    public abstract class BaseEvent
    {
    }

    /// <summary>
    /// Modules a subscription is made for.
    /// </summary>
    public enum SubscribingModules
    {
        All
    }
}
