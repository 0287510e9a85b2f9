using System;
using System.Windows.Input;
using Lorvalor.Platform.Common.Shared.EventArgs;

namespace Lorvalor.Platform.Common.Shared.Interfaces
{
    /// <summary>
    /// Commands of the kiosk browser that bar buttons run, and the browser's loading state.
    /// </summary>
    public interface IKioskBrowserCommands
    {
        ICommand GoHomeCommand { get; }

        ICommand GoBackCommand { get; }

        ICommand GoForwardCommand { get; }

        ICommand KeyUpCommand { get; }

        ICommand KeyDownCommand { get; }

        ICommand RefreshCommand { get; }

        ICommand KeyboardCommand { get; }

        ICommand ZoomInCommand { get; }

        ICommand ZoomOutCommand { get; }

        ICommand ScreensaverCommand { get; }

        ICommand LorvalorLogoClickCommand { get; }

        ICommand SelectLanguageCommand { get; }

        event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;
    }
}
