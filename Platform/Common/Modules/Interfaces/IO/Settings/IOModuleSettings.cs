using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;

namespace Lorvalor.Platform.Modules.Interfaces.IO.Settings
{
    /// <summary>
    /// Settings an input/output module is initialised with.
    /// </summary>
    public class IOModuleSettings
    {
        public ILogger Logger { get; set; }
    }
}
