using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Lorvalor.Platform.Common.Interfaces;
using Microsoft.Win32;

namespace Lorvalor.Platform.Common.Shared.Helpers
{
    /// <summary>
    /// Restarts the application when the display settings change, so that every screen is laid out
    /// anew.
    /// </summary>
    public class ScreenResolutionChangeManager : IDisposable
    {
        private readonly INiceLogger _logger;

        public ScreenResolutionChangeManager(INiceLogger logger)
        {
            _logger = logger;
            SystemEvents.DisplaySettingsChanged += OnDisplaySettingsChanged;
        }

        public void Dispose()
        {
            SystemEvents.DisplaySettingsChanged -= OnDisplaySettingsChanged;
        }

        private void OnDisplaySettingsChanged(object sender, System.EventArgs e)
        {
            Dispose();
            _logger?.Info(this, "Zmenilo se nastaveni obrazovek, aplikace se restartuje.");
            var arguments = Environment.GetCommandLineArgs().Skip(1).Select(a => "\"" + a + "\"");
            Process.Start(Process.GetCurrentProcess().MainModule.FileName, string.Join(" ", arguments));
            Application.Current?.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => Application.Current.Shutdown()));
        }
    }
}
