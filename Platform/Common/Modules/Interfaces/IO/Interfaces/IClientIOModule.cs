using Lorvalor.Platform.Modules.Interfaces.Base.Types;
using Lorvalor.Platform.Modules.Interfaces.IO.Settings;

namespace Lorvalor.Platform.Modules.Interfaces.IO.Interfaces
{
    /// <summary>
    /// An input/output module of the player, exported through MEF.
    /// </summary>
    public interface IClientIOModule
    {
        ModuleState State { get; }

        InitResult Init(IOModuleSettings settings);

        InitResult ApplyNewSettings(IOModuleSettings settings);

        void Unload();
    }
}
