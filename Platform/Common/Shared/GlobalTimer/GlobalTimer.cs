using System.Timers;

namespace Lorvalor.Platform.Common.Shared.GlobalTimer
{
    /// <summary>
    /// Timer that raises <see cref="Timer.Elapsed"/> repeatedly from the moment it is created
    /// until it is disposed.
    /// </summary>
    public class GlobalTimer : Timer
    {
        public GlobalTimer(double interval)
            : base(interval)
        {
            AutoReset = true;
            Start();
        }
    }
}
