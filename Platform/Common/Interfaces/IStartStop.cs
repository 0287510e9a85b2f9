namespace Lorvalor.Platform.Common.Interfaces
{
    /// <summary>
    /// Something that can be started and stopped.
    /// </summary>
    public interface IStartStop
    {
        /// <summary>
        /// Starts; returns whether it succeeded.
        /// </summary>
        bool Start();

        void Stop();
    }
}
