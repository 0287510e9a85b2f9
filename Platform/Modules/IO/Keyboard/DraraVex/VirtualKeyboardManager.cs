namespace DraraVex
{
    /// <summary>
    /// Shared state of the on-screen keyboard.
    /// </summary>
    public class VirtualKeyboardManager
    {
        private static readonly object INSTANCE_LOCK = new object();
        private static VirtualKeyboardManager _instance;

        public static VirtualKeyboardManager Instance
        {
            get
            {
                lock (INSTANCE_LOCK)
                {
                    return _instance ?? (_instance = new VirtualKeyboardManager());
                }
            }
        }

        /// <summary>
        /// Whether the on-screen keyboard is shown.
        /// </summary>
        public bool VirtualKeyboardDisplayed { get; set; }
    }
}
