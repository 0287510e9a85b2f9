/*
 * Starts a WPF application, loads the controller and IO modules from the assemblies in the
 * program's own folder through MEF, and gives the controller two content tasks, one for each
 * display target. Each task plays a bar whose HandicapTarget parameter names the other target, so
 * the two bars point at each other. The kiosk browser and keyboard module stay alive until the
 * application's Exit event unloads them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Lorvalor.Platform.Configuration.Settings;
using Lorvalor.Platform.Configuration.Types;
using Lorvalor.Platform.Configuration.Types.Content;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.LorvalorKiosk;
using Lorvalor.Platform.Modules.Interfaces.Controller.Interfaces;
using Lorvalor.Platform.Modules.Interfaces.Controller.Settings;
using Lorvalor.Platform.Modules.Interfaces.IO.Interfaces;
using Lorvalor.Platform.Modules.Interfaces.IO.Settings;

namespace Lorvalor.Player
{
    /// <summary>
    /// The start: composes the modules, plays the bar on display 1 and runs until the user closes
    /// the display. Start with --windowed for a 1280x720 window instead of full screen.
    /// </summary>
    internal static class Program
    {
        private const string BAR_MIME_TYPE = "application/x-lorvalor-dll-bar-1";
        private const string PRIMARY_TARGET = "display1.primary";
        private const string HANDICAP_TARGET = "display1.handicap";

        [STAThread]
        private static void Main(string[] args)
        {
            // With OnExplicitShutdown, closing windows does not end Run; the process keeps running
            // until Shutdown is called.
            var application = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            var logger = new ConsoleLogger();

            // Only the exact argument "--windowed" turns on windowed mode, and the resolution is
            // 1280x720 either way.
            GlobalSettings.Instance.WindowedMode = args.Contains("--windowed");
            GlobalSettings.Instance.ResolutionX = 1280;
            GlobalSettings.Instance.ResolutionY = 720;

            // GetExportedValue throws unless exactly one matching export is found in the folder's
            // assemblies.
            var modules = new CompositionContainer(new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory));
            var controller = modules.GetExportedValue<IClientControllerModule>();
            var keyboard = modules.GetExportedValue<IClientIOModule>();

            // The kiosk browser subscribes to the event bus in its constructor, so it answers
            // requests from here on, before the controller starts.
            var kioskBrowser = new KioskBrowser();
            keyboard.Init(new IOModuleSettings { Logger = logger });

            // Both tasks end a hundred years ahead, so the bar plays for as long as the program runs.
            var today = DateTime.Today;
            var end = today.AddYears(100);
            controller.Init(new ControllerModuleSettings
            {
                Id = "ModernController",
                Logger = logger,
                TaskListComplete = new List<ContentTaskSettings>
                {
                    new ContentTaskSettings(today, end, 0, PRIMARY_TARGET, Bar("bar", HANDICAP_TARGET, null)),
                    new ContentTaskSettings(today, end, 0, HANDICAP_TARGET,
                        Bar("handicap-bar", PRIMARY_TARGET, "Handicap*2, Keyboard*2, Home, Back, Forward, Reload, Logo, Time"))
                }
            });
            controller.StartAsync();

            // The controller is unloaded first, then the keyboard, then the browser's
            // subscriptions are released.
            application.Exit += (sender, e) =>
            {
                controller.Unload();
                keyboard.Unload();
                kioskBrowser.Dispose();
            };
            application.Run();
        }

        /// <summary>
        /// A bar whose handicap button switches to the given target; a null order keeps the
        /// default one.
        /// </summary>
        private static SimpleContentSettings<MediumSettings> Bar(string id, string handicapTarget, string buttonOrder)
        {
            // For Bar("bar", HANDICAP_TARGET, null) the list holds only HandicapTarget, because
            // ButtonOrder is added just for a non-null order.
            var parameters = new SettingsParameters { new KeyValuePair<string, object>("HandicapTarget", handicapTarget) };
            if (buttonOrder != null)
            {
                parameters.Add(new KeyValuePair<string, object>("ButtonOrder", buttonOrder));
            }
            // The id fills all three of the first arguments, and the Forever play length keeps the
            // bar on screen.
            return new SimpleContentSettings<MediumSettings>(new MediumSettings(id, id, id, null, null, BAR_MIME_TYPE, Stretch.Fill, 0,
                new PlayLength(PlayLength.ContentEndedType.Forever), null, 1, parameters));
        }
    }
}
