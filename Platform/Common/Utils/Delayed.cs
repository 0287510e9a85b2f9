using System;
using System.Threading;

namespace Lorvalor.Platform.Common.Utils
{
    /// <summary>
    /// An action that runs once, on a pool thread, after a delay unless it is aborted first.
    /// </summary>
    public class Delayed
    {
        private readonly Action _action;
        private readonly Timer _timer;
        private int _state;

        private Delayed(Action action, double delayMs)
        {
            _action = action;
            _timer = new Timer(_ => Run(), null, TimeSpan.FromMilliseconds(delayMs), Timeout.InfiniteTimeSpan);
        }

        /// <summary>
        /// Runs the action after the given number of milliseconds.
        /// </summary>
        public static Delayed Do(Action action, double delayMs)
        {
            return new Delayed(action, delayMs);
        }

        /// <summary>
        /// Keeps the action from running, unless it has already started.
        /// </summary>
        public void Abort()
        {
            if (Interlocked.CompareExchange(ref _state, 1, 0) == 0)
            {
                _timer.Dispose();
            }
        }

        private void Run()
        {
            if (Interlocked.CompareExchange(ref _state, 2, 0) != 0)
            {
                return;
            }
            _timer?.Dispose();
            _action();
        }
    }
}
