namespace Lorvalor.Platform.Configuration.Settings
{
    /// <summary>
    /// Settings of the whole application, set by the start.
    /// </summary>
    public class GlobalSettings
    {
        private static readonly object INSTANCE_LOCK = new object();
        private static GlobalSettings _instance;

        public static GlobalSettings Instance
        {
            get
            {
                lock (INSTANCE_LOCK)
                {
                    return _instance ?? (_instance = new GlobalSettings());
                }
            }
        }

        public bool LogDebugMessages { get; set; }

        /// <summary>
        /// Restart the application when the display settings change.
        /// </summary>
        public bool RestartOnScreenResolutionChange { get; set; }

        /// <summary>
        /// Show each display in a window of <see cref="ResolutionX"/> x <see cref="ResolutionY"/>
        /// instead of full screen.
        /// </summary>
        public bool WindowedMode { get; set; }

        public bool Borderless { get; set; }

        public bool AlwaysOnTop { get; set; }

        public double ResolutionX { get; set; }

        public double ResolutionY { get; set; }

        /// <summary>
        /// Window position from the display's origin, in windowed mode.
        /// </summary>
        public double PositionX { get; set; }

        public double PositionY { get; set; }
    }
}
