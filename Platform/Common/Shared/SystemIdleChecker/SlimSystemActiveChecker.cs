using System;
using System.Threading;

namespace Lorvalor.Platform.Common.Shared.SystemIdleChecker
{
    /// <summary>
    /// Raises <see cref="GotActive"/> when user input comes after the system has had none for at
    /// least <see cref="MIN_IDLE"/>.
    /// </summary>
    public class SlimSystemActiveChecker : IDisposable
    {
        /// <summary>
        /// A shorter time without input is a pause in use, not inactivity.
        /// </summary>
        private static readonly TimeSpan MIN_IDLE = TimeSpan.FromSeconds(5);

        private readonly Timer _timer;
        private TimeSpan _lastIdleTime;

        public SlimSystemActiveChecker()
        {
            _timer = new Timer(_ => Check(), null, SystemIdleTime.CHECK_INTERVAL, SystemIdleTime.CHECK_INTERVAL);
        }

        /// <summary>
        /// Raised on a pool thread.
        /// </summary>
        public event EventHandler GotActive;

        public void Dispose()
        {
            _timer.Dispose();
        }

        private void Check()
        {
            var idleTime = SystemIdleTime.Get();
            if (idleTime < _lastIdleTime && _lastIdleTime >= MIN_IDLE)
            {
                GotActive?.Invoke(this, System.EventArgs.Empty);
            }
            _lastIdleTime = idleTime;
        }
    }
}
