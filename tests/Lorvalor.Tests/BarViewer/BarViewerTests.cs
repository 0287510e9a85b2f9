/*
 * Checks the modern bar viewer's parts against the process-wide EventBus: the MEF export of its
 * factory, the kiosk commands that turn button presses into bus events and forward loading state,
 * the command that switches to a target, and the language selector's delayed change notice.
 * Received collects the events of one type sent while an action runs. The test bodies assert right
 * after it returns, so they expect the bus to deliver within the call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Lorvalor.Platform.Common.Shared.EventArgs;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.Modules.Events;
using Lorvalor.Platform.Modules.Events.Enums;
using Lorvalor.Platform.Modules.Events.Events;
using Lorvalor.Platform.Modules.Media.Interfaces.Viewer.Interfaces;
using Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer;
using Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.Model;
using Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.ViewModel;
using Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.Viewers;
using Xunit;

namespace Lorvalor.Tests.BarViewer
{
    public class BarViewerTests
    {
        private class Medium : IMedium
        {
            public string MimeType { get; set; }
            public SettingsParameters Parameters { get; } = new SettingsParameters();
        }

        private class RecordingCommand : ICommand
        {
            /// <summary>
            /// Stores each parameter passed to Execute in order, so a test can see how often the
            /// command ran and with what.
            /// </summary>
            public List<object> Executed { get; } = new List<object>();
            public event EventHandler CanExecuteChanged;
            public bool CanExecute(object parameter) => true;
            public void Execute(object parameter) => Executed.Add(parameter);
        }

        private static List<T> Received<T>(Action send) where T : BaseEvent
        {
            var received = new List<T>();
            // The subscription lives only inside the using block, so events sent before or after
            // the action are not collected.
            using (EventBus.Instance.SubscribeToEvent<T>(SubscribingModules.All, received.Add))
            {
                send();
            }
            return received;
        }

        [Fact]
        public void FactoryIsExportedAndSupportsOnlyTheBarMimeType()
        {
            // The catalog holds only the factory type, so exactly one IMediaViewerFactory export
            // is expected.
            var factories = new CompositionContainer(new TypeCatalog(typeof(ModernBarViewerFactory))).GetExportedValues<IMediaViewerFactory>().ToArray();
            var factory = Assert.IsType<ModernBarViewerFactory>(Assert.Single(factories));

            Assert.True(factory.IsSupported("application/x-lorvalor-dll-bar-1"));
            Assert.False(factory.IsSupported("image/png"));
            // A blank MIME type and an unsupported one both throw ArgumentException instead of
            // returning a viewer.
            Assert.Throws<ArgumentException>(() => factory.CreateInstance(new Medium { MimeType = " " }, new TestLogger()));
            Assert.Throws<ArgumentException>(() => factory.CreateInstance(new Medium { MimeType = "image/png" }, new TestLogger()));
        }

        [Fact]
        public void KioskCommandsSynchronizeSendPressesForwardLoadingStateAndStopOnDispose()
        {
            EventBusCommandsImplementator commands = null;
            // Building the commands sends exactly one synchronize request, to which the kiosk side
            // can answer with the buttons it enables.
            Assert.Single(Received<KioskButtonSynchronizeCanExecuteEvent>(() => commands = new EventBusCommandsImplementator("kiosk")));

            var expected = new Dictionary<KioskButtonType, ICommand>
            {
                { KioskButtonType.Home, commands.GoHomeCommand }, { KioskButtonType.Back, commands.GoBackCommand },
                { KioskButtonType.Forward, commands.GoForwardCommand }, { KioskButtonType.Refresh, commands.RefreshCommand },
                { KioskButtonType.KeyUp, commands.KeyUpCommand }, { KioskButtonType.KeyDown, commands.KeyDownCommand },
                { KioskButtonType.KeyLeft, commands.KeyLeftCommand }, { KioskButtonType.KeyRight, commands.KeyRightCommand },
                { KioskButtonType.Keyboard, commands.KeyboardCommand }, { KioskButtonType.ZoomIn, commands.ZoomInCommand },
                { KioskButtonType.ZoomOut, commands.ZoomOutCommand }, { KioskButtonType.Screensaver, commands.ScreensaverCommand },
                { KioskButtonType.Minimize, commands.MinimizeCommand }, { KioskButtonType.Logo, commands.LorvalorLogoClickCommand },
                { KioskButtonType.SelectLanguage, commands.SelectLanguageCommand }
            };
            foreach (var pair in expected)
            {
                // No KioskButtonChangedEvent has arrived yet, so every command starts disabled,
                // yet Execute still sends its press event with the button type and kiosk id.
                Assert.False(pair.Value.CanExecute(null));
                var pressed = Assert.Single(Received<KioskButtonPressedEvent>(() => pair.Value.Execute(null)));
                Assert.Equal(pair.Key, pressed.Type);
                Assert.Equal("kiosk", pressed.KioskId);
            }

            var states = new List<LoadingStateChangedEventArgs>();
            commands.LoadingStateChanged += (s, e) => states.Add(e);
            // The forwarded args carry the progress 0.5 and the in-progress flag that this event
            // sets.
            EventBus.Instance.SendEvent(new KioskLoadingStateChanged(0.5, false, true));
            var state = Assert.Single(states);
            Assert.Equal(0.5, state.Progress);
            Assert.True(state.IsInProgress);

            commands.Dispose();
            // After Dispose, bus events are ignored: no second loading state is recorded, and Home
            // stays disabled although it is reported enabled.
            EventBus.Instance.SendEvent(new KioskLoadingStateChanged(1, false, false));
            EventBus.Instance.SendEvent(new KioskButtonChangedEvent(KioskButtonType.Home, true));
            Assert.Single(states);
            Assert.False(commands.GoHomeCommand.CanExecute(null));
        }

        [Fact]
        public void HandicapCommandSwitchesToTheConfiguredTarget()
        {
            var command = new TargetSwitchCommand("display1.handicap");

            var switched = Assert.Single(Received<SwitchTargetEvent>(() => command.Execute(null)));
            Assert.Equal("display1.handicap", switched.Target);
            // The command sends only the target and no source.
            Assert.Null(switched.Source);
            // A blank target leaves the command unable to execute.
            Assert.False(new TargetSwitchCommand(" ").CanExecute(null));
        }

        [Fact]
        public void LanguageSelectorCyclesAndSendsOneChangeAfterTheDelay()
        {
            var selector = new LanguageSelectorViewModel();
            var changed = new RecordingCommand();
            selector.Changed = changed;
            selector.Languages.Clear();
            foreach (var name in new[] { "cs-CZ", "de-DE", "en-US" })
            {
                selector.Languages.Add(new CultureInfo(name));
            }
            selector.SelectedLanguage = selector.Languages[0];

            // Four presses from cs-CZ over three languages wrap once: de-DE, en-US, cs-CZ, de-DE.
            for (var i = 0; i < 4; i++)
            {
                selector.SelectNext.Execute(null);
            }
            Assert.Equal("de-DE", selector.SelectedLanguage.Name);
            // No change is sent while the presses arrive; after the delay, one change carries only
            // the final selection.
            Assert.Empty(changed.Executed);

            Thread.Sleep(1000);
            Assert.Equal("de-DE", ((CultureInfo)Assert.Single(changed.Executed)).Name);
        }
    }
}
