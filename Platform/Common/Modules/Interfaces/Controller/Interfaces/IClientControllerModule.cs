using System.Threading.Tasks;
using System.Windows;
using Lorvalor.Platform.Modules.Interfaces.Base.Types;
using Lorvalor.Platform.Modules.Interfaces.Controller.Settings;

namespace Lorvalor.Platform.Modules.Interfaces.Controller.Interfaces
{
    /// <summary>
    /// The module that controls the screens of the player, exported through MEF.
    /// </summary>
    public interface IClientControllerModule
    {
        ModuleState State { get; }

        Window MainWindow { get; }

        double GlobalVolume { get; set; }

        bool Mute { get; set; }

        InitResult Init(ControllerModuleSettings settings);

        InitResult ApplyNewSettings(ControllerModuleSettings settings);

        Task StartAsync();

        void Unload();
    }
}
