using System.Collections.Generic;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;

namespace Lorvalor.Platform.Modules.Interfaces.Controller.Settings
{
    /// <summary>
    /// Settings a screen controller is initialised with.
    /// </summary>
    public class ControllerModuleSettings
    {
        public string Id { get; set; }

        public ILogger Logger { get; set; }

        /// <summary>
        /// Every task of every target.
        /// </summary>
        public List<ContentTaskSettings> TaskListComplete { get; set; } = new List<ContentTaskSettings>();

        public List<BehaviorSettings> BehaviorList { get; set; } = new List<BehaviorSettings>();

        public double GlobalVolume { get; set; } = 1;

        public bool AlwaysOnTop { get; set; }

        /// <summary>
        /// Script the super engine runs in its hidden browser; empty runs nothing.
        /// </summary>
        public string SuperEngineSettings { get; set; }

        public bool PauseOnLostFocus { get; set; }

        /// <summary>
        /// Name of what to do when the application is idle.
        /// </summary>
        public string AppIdleBehaviour { get; set; }
    }
}
