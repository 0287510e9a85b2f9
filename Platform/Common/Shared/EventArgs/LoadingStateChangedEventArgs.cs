namespace Lorvalor.Platform.Common.Shared.EventArgs
{
    /// <summary>
    /// Loading state of a browser page.
    /// </summary>
    public class LoadingStateChangedEventArgs : System.EventArgs
    {
        public LoadingStateChangedEventArgs(double progress, bool isIndeterminate, bool isInProgress)
        {
            Progress = progress;
            IsIndeterminate = isIndeterminate;
            IsInProgress = isInProgress;
        }

        /// <summary>
        /// Part loaded, from 0 to 1.
        /// </summary>
        public double Progress { get; }

        public bool IsIndeterminate { get; }

        public bool IsInProgress { get; }
    }
}
