/*
 * Media viewer that shows the kiosk bar and connects its buttons to a browser found through the
 * kiosk bar bucket. Setting Medium turns its parameters into a BarSettingsContract, builds a new
 * BarViewModel and makes it the DataContext of the Bar control. Play enters the bucket and listens
 * for its messages; when a browser element is added, its commands are bound to the buttons and its
 * loading state drives the logo progress, and Stop leaves the bucket and unbinds the browser.
 * Volume, muting and Close have no effect on the bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Lorvalor.Client.Common.Attributes;
using Lorvalor.Client.Common.Attributes.Enums;
using Lorvalor.Client.Common.Shared.Bucket;
using Lorvalor.Client.Common.Shared.Bucket.EventArgs;
using Lorvalor.Client.Common.Shared.EventArgs;
using Lorvalor.Client.Common.Shared.Interfaces;
using Lorvalor.Client.Configuration.Types.Log;
using Lorvalor.Client.Configuration.Types.Settings;
using Lorvalor.Client.Modules.Media.Interfaces.Viewer.Delegates;
using Lorvalor.Client.Modules.Media.Interfaces.Viewer.Interfaces;
using Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.Model;
using Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.View;
using Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.ViewModel;

namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.Viewers
{
    public class ModernBarViewer : IMediaViewer
    {
        private readonly FrameworkElement _bar;

        private BucketChangesMessageQueueBase _barKioskBucketMessageQueue;

        private BarViewModel _barViewModel;

        private IKioskBrowserCommands _commandsImplementator;

        private IMedium _medium;

        /// <summary>
        /// Calls AssignCommands before storing the new value, so the old browser is still known and
        /// its LoadingStateChanged handler can be removed. This needs _barViewModel to exist, which
        /// the constructor ensures by setting Medium first.
        /// </summary>
        private IKioskBrowserCommands CommandsImplementator
        {
            get => _commandsImplementator;
            set
            {
                AssignCommands(_commandsImplementator, value);
                _commandsImplementator = value;
            }
        }

        public IMediaViewerFactory Factory => ModernBarViewerFactory.Instance;

        public bool IsPaused { get; set; }

        public IMedium Medium
        {
            get => _medium;
            set
            {
                // The medium must not be null, because its Parameters are read at once.
                _medium = value;
                // Each new medium builds a fresh view model; the browser already bound, if any, is
                // bound to it again.
                BarSettingsContract settingsContract = GetSettingsContract(_medium.Parameters);
                _barViewModel = new BarViewModel(settingsContract);
                _bar.DataContext = _barViewModel;
                if (_commandsImplementator != null)
                {
                    // Passing the same object as old and new removes and re-adds the loading
                    // handler, so it stays subscribed once while all button commands move to the
                    // new view model.
                    AssignCommands(_commandsImplementator, _commandsImplementator);
                }
            }
        }

        public UIElement UiElement => _bar;

        public double Volume { get; set; }

        public event SoundHandler MediaStarting;

        public event EventHandler MediaEnding;

        public event EventHandler MediaEnded;

        public event EventHandler MediaFailed;

        public event MessageHandler LogMessage;

        /// <summary>
        /// The Bar control is created before Medium is set, because the Medium setter assigns its
        /// DataContext.
        /// </summary>
        [ThreadSafety(SafetyKind.WeakThreadSafe)]
        public ModernBarViewer(IMedium medium)
        {
            LoggerManager.Instance.Logger.LogClientMsg(this, LogCriteria.Type.UDJ,
                "Vytvari se nova lista.");
            _bar = new Bar();
            Medium = medium;
        }

        public void Close()
        {
        }

        public void MuteViewer()
        {
        }

        /// <summary>
        /// The arguments are ignored. Entering the bucket returns a queue whose MessageEmitted
        /// events report browser additions and removals; the handler is attached before Start is
        /// called.
        /// </summary>
        public void Play(bool playMuted, TimeSpan? playLength)
        {
            _barKioskBucketMessageQueue = BucketManager.Instance.KioskBarBucket.Enter(this);
            _barKioskBucketMessageQueue.MessageEmitted += BarKioskBucket_MessageEmitted;
            _barKioskBucketMessageQueue.Start();
        }

        public void SetMedium(IMedium medium)
        {
            Medium = medium;
        }

        /// <summary>
        /// Returns early if Play has never run; otherwise it stops the queue, detaches the handler
        /// and leaves the bucket, reversing Play.
        /// </summary>
        public void Stop()
        {
            if (_barKioskBucketMessageQueue == null)
            {
                return;
            }

            _barKioskBucketMessageQueue.Stop();
            _barKioskBucketMessageQueue.MessageEmitted -= BarKioskBucket_MessageEmitted;
            BucketManager.Instance.KioskBarBucket.Leave(this);
            // Unbinds the browser and its loading-state handler; the next Play binds it again.
            CommandsImplementator = null;
        }

        public void UnmuteViewer()
        {
        }

        /// <summary>
        /// Key names are normalized before EmitContract maps them onto the contract's members, with
        /// the shared logger passed along.
        /// </summary>
        private static BarSettingsContract GetSettingsContract(SettingsParameters parameters)
        {
            return SanitizeParameterNames(parameters)
                .EmitContract<BarSettingsContract>(LoggerManager.Instance.Logger);
        }

        /// <summary>
        /// Strips a trailing "-colorPicker" from each key and keeps its value; other pairs pass
        /// unchanged. Example: a key "X-colorPicker" becomes "X". The suffix check is
        /// case-sensitive.
        /// </summary>
        private static SettingsParameters SanitizeParameterNames(SettingsParameters parameters)
        {
            return new SettingsParameters(
                parameters.Select(kvp => kvp.Key.EndsWith("-colorPicker")
                    ? new KeyValuePair<string, object>(
                        kvp.Key.Substring(startIndex: 0, length: kvp.Key.Length - "-colorPicker".Length),
                        kvp.Value)
                    : kvp));
        }

        /// <summary>
        /// Binds each browser command to its button, or null when newImplementator is null, so the
        /// buttons lose their commands when the browser goes. Handicap always gets a new
        /// TargetSwitchCommand from the current HandicapTarget, with or without a browser.
        /// </summary>
        private void AssignCommands([CanBeNull] IKioskBrowserCommands oldImplementator,
            [CanBeNull] IKioskBrowserCommands newImplementator)
        {
            _barViewModel.Buttons.Home.Command = newImplementator?.GoHomeCommand;
            _barViewModel.Buttons.Back.Command = newImplementator?.GoBackCommand;
            _barViewModel.Buttons.Up.Command = newImplementator?.KeyUpCommand;
            _barViewModel.Buttons.Down.Command = newImplementator?.KeyDownCommand;
            _barViewModel.Buttons.Forward.Command = newImplementator?.GoForwardCommand;
            _barViewModel.Buttons.Reload.Command = newImplementator?.RefreshCommand;
            _barViewModel.Buttons.Keyboard.Command = newImplementator?.KeyboardCommand;
            _barViewModel.Buttons.ZoomIn.Command = newImplementator?.ZoomInCommand;
            _barViewModel.Buttons.ZoomOut.Command = newImplementator?.ZoomOutCommand;
            _barViewModel.Buttons.Screensaver.Command = newImplementator?.ScreensaverCommand;
            _barViewModel.Buttons.Handicap.Command = new TargetSwitchCommand(_barViewModel.HandicapTarget);

            _barViewModel.Gadgets.ActiveLogo.Logo.Command = newImplementator?.LorvalorLogoClickCommand;
            _barViewModel.Gadgets.LanguageSelector.Changed = newImplementator?.SelectLanguageCommand;

            // Removing before adding lets the Medium setter pass the same object for both
            // arguments without creating a second subscription.
            if (oldImplementator != null)
            {
                oldImplementator.LoadingStateChanged -= ICommandsImplementator_LoadingStateChanged;
            }

            if (newImplementator != null)
            {
                newImplementator.LoadingStateChanged += ICommandsImplementator_LoadingStateChanged;
            }
        }

        /// <summary>
        /// Elements that are not IKioskBrowserCommands are ignored. An Add replaces any bound
        /// browser, and the setter unsubscribes the old one.
        /// </summary>
        private void BarKioskBucket_MessageEmitted(object sender, NotifyBucketChangedEventHandlerArgs args)
        {
            if (!(args.Element is IKioskBrowserCommands implementator))
            {
                return;
            }

            // Any action other than Add unbinds the current browser, but only when it is the
            // element that was removed.
            if (args.Action == System.ComponentModel.CollectionChangeAction.Add)
            {
                CommandsImplementator = implementator;
            }
            else if (ReferenceEquals(implementator, _commandsImplementator))
            {
                CommandsImplementator = null;
            }
        }

        /// <summary>
        /// Copies the three loading values into the logo's progress view model, whose setters
        /// notify on every call.
        /// </summary>
        [ThreadSafety(SafetyKind.WeakThreadSafe)]
        private void ICommandsImplementator_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            _barViewModel.Gadgets.ActiveLogo.Progress.IsIndeterminate = e.IsIndeterminate;
            _barViewModel.Gadgets.ActiveLogo.Progress.Value = e.Progress;
            _barViewModel.Gadgets.ActiveLogo.Progress.Shown = e.IsInProgress;
        }
    }
}
