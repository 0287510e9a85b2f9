/*
 * Queues one-shot callbacks that run the next time a named event is raised on a given object. The
 * constructor finds the event by reflection and attaches EventInvoked. Do adds a callback to the
 * queue. EventInvoked takes a snapshot of the queue, empties it and then runs the snapshot, so
 * each callback runs once. The event handler itself stays attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Attributes.Enums;

namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule
{
    internal class When
    {
        private readonly List<Action> _callbacks = new List<Action>();

        private readonly object _callbacksLock = new object();

        [ThreadSafety(SafetyKind.BackgroundThreadNotSupported)] // je to pouzito na TransitionEventArgs, kde je STAThread.
        public When(object source, string eventName)
        {
            var eventInfo = source.GetType().GetEvent(eventName);
            // Binds the private EventInvoked by name, so the event's delegate type must accept
            // (object, EventArgs). An unknown event name leaves eventInfo null, and this line
            // throws.
            var handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, "EventInvoked");
            eventInfo.AddEventHandler(source, handler);
        }

        [ThreadSafety(SafetyKind.BackgroundThreadNotSupported)] // tady to neni treba, ale bylo by chybne mit to jako Unknown
        public void Do(Action callback)
        {
            lock (_callbacksLock)
            {
                _callbacks.Add(callback);
            }
        }

        [ThreadSafety(SafetyKind.BackgroundThreadNotSupported)] // je to pouzito na TransitionEventArgs, kde je STAThread.

        private void EventInvoked(object sender, EventArgs eventArgs)
        {
            Action[] toInvoke;
            lock (_callbacksLock)
            {
                // The callbacks run after the lock is released, and a callback that calls Do
                // queues for the next raising, not the current one.
                toInvoke = _callbacks.ToArray();
                _callbacks.Clear();
            }

            foreach (Action callback in toInvoke)
            {
                callback.Invoke();
            }
        }
    }
}
