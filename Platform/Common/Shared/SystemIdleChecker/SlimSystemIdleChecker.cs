using System;
using System.Threading;

namespace Lorvalor.Platform.Common.Shared.SystemIdleChecker
{
    /// <summary>
    /// Raises <see cref="GotIdle"/> once the system has had no user input for the timeout, and again
    /// after each later period of input followed by the timeout.
    /// </summary>
    public class SlimSystemIdleChecker : IDisposable
    {
        private readonly TimeSpan _timeout;
        private readonly Timer _timer;
        private bool _isIdle;

        public SlimSystemIdleChecker(TimeSpan timeout)
        {
            _timeout = timeout;
            _timer = new Timer(_ => Check(), null, SystemIdleTime.CHECK_INTERVAL, SystemIdleTime.CHECK_INTERVAL);
        }

        /// <summary>
        /// Raised on a pool thread.
        /// </summary>
        public event EventHandler GotIdle;

        public void Dispose()
        {
            _timer.Dispose();
        }

        private void Check()
        {
            var wasIdle = _isIdle;
            _isIdle = SystemIdleTime.Get() >= _timeout;
            if (_isIdle && !wasIdle)
            {
                GotIdle?.Invoke(this, System.EventArgs.Empty);
            }
        }
    }
}
