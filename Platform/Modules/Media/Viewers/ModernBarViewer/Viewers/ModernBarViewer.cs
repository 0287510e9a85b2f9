/*
 * Hosts a toolbar (Bar) as a media viewer and connects its buttons to kiosk commands carried over
 * the event bus. Setting Medium turns the medium's parameters into a BarSettingsContract, keeps
 * its kiosk target, and builds a new BarViewModel as the bar's data context. Play creates an
 * EventBusCommandsImplementator for that target and binds its commands and its loading-progress
 * event to the view model; Stop disposes it. The commands publish button presses on the bus and
 * take their enabled state from button-changed events, while loading-state events drive the logo's
 * progress indicator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Lorvalor.Platform.Common;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Attributes.Enums;
using Lorvalor.Platform.Common.Shared.Interfaces;
using Lorvalor.Platform.Common.Shared.Ui;
using Lorvalor.Platform.Common.Shared.Ui.Converters;
using Lorvalor.Platform.Configuration.Types;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.Modules.Media.Interfaces.Viewer.Delegates;
using Lorvalor.Platform.Modules.Media.Interfaces.Viewer.Interfaces;
using Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.Model;
using Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.Model.Palettes;
using Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.View;
using Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.ViewModel;
using Type = Lorvalor.Platform.Configuration.Types.Log.LogCriteria.Type;

namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.Viewers
{
    /// <summary>
    /// Simple tool bar viewer, extended with logo indicator, date and time
    /// </summary>
    public class ModernBarViewer : IMediaViewer
    {
        #region Attributes

        /// <summary>
        /// Created once in the constructor and exposed as UiElement; only its DataContext changes
        /// afterwards, on each Medium assignment.
        /// </summary>
        private readonly FrameworkElement _bar;
        /// <summary>
        /// Replaced on every Medium assignment; AssignCommands and the loading-state handler always
        /// write to whichever instance is current at the time they run.
        /// </summary>
        private BarViewModel _barViewModel;
        private IKioskBrowserCommands _commandsImplementator;
        /// <summary>
        /// Non-null only between Play and Stop; it owns the bus subscriptions of the current play.
        /// </summary>
        private EventBusCommandsImplementator _eventBusCommandsImplementator;
        private IMedium _medium;
        /// <summary>
        /// Read from the settings on each Medium assignment, but used only by the next Play, so a
        /// new target affects commands only once Play runs again.
        /// </summary>
        private string _kioskTarget;

        /// <summary>
        /// Commands implementator
        /// </summary>
        IKioskBrowserCommands CommandsImplementator
        {
            get { return _commandsImplementator; }
            set
            {
                // The previous value is passed first so that its loading-state handler is detached
                // before the new value replaces it.
                AssignCommands(_commandsImplementator, value);
                _commandsImplementator = value;
            }
        }

        #endregion Attributes

        #region Properties

        public IMediaViewerFactory Factory => ModernBarViewerFactory.Instance;

        public bool IsPaused { get; set; }

        public IMedium Medium
        {
            get => _medium;
            // Replaces settings, kiosk target and view model in one step. Commands bound by an
            // earlier Play stay on the old view model, so the new one gets commands only when Play
            // is called again. A null medium throws when Parameters is read.
            set
            {
                _medium = value;
                var settingsContract = GetSettingsContract(_medium.Parameters);
                _kioskTarget = settingsContract.KioskTarget;
                _barViewModel = new BarViewModel(settingsContract);
                _bar.DataContext = _barViewModel;
            }
        }

        public UIElement UiElement => _bar;

        public double Volume { get; set; }

        #endregion Properties

        #region Events

        public event SoundHandler MediaStarting;

        public event EventHandler MediaEnding, MediaEnded, MediaFailed;

        public event MessageHandler LogMessage;

        #endregion Events

        #region Constructors and Destructors

        [ThreadSafety(SafetyKind.ThreadSafe)]
        public ModernBarViewer(IMedium medium)
        {
            LoggerManager.Instance.Logger.LogClientMsg(this, Type.Info, "Vytvari se nova lista.");
            // Must come before the Medium assignment, because the Medium setter sets the bar's
            // DataContext.
            _bar = new Bar();
            Medium = medium;
        }

        #endregion Constructors and Destructors

        #region Methods

        public void Close()
        {
        }

        /// <summary>
        /// Set viewer's sound to mute mode
        /// </summary>
        public void MuteViewer()
        {
        }

        /// <summary>
        /// Standard play without play limit
        /// </summary>
        public void Play(PlayLength trackLength)
        {
            // Each Play creates a fresh set of bus subscriptions. Stop disposes them, and so does a
            // Play without a matching Stop before it makes the new set.
            _eventBusCommandsImplementator?.Dispose();
            // The kiosk target from the current settings becomes the kiosk id of every command in
            // this set.
            _eventBusCommandsImplementator = new EventBusCommandsImplementator(_kioskTarget);
            // Null as the old value means nothing is detached here; the previous set's bus
            // subscriptions were already disposed above.
            AssignCommands(null, _eventBusCommandsImplementator);
        }

        /// <summary>
        /// Standard play with play limit and mute option
        /// </summary>
        public void Play(bool playMuted, TimeSpan? playLength)
            => Play(null);

        public void SetMedium(IMedium medium)
        {
            // Same as assigning Medium: the settings and view model are rebuilt, and commands are
            // not rebound until the next Play.
            Medium = medium;
        }

        public void Stop()
        {
            // Ends the bus subscriptions of all commands and of the loading-state event; clearing
            // the field lets a second Stop, or the next Play, skip the dispose.
            _eventBusCommandsImplementator?.Dispose();
            _eventBusCommandsImplementator = null;
        }

        /// <summary>
        /// Unmute viewer sound
        /// </summary>
        public void UnmuteViewer()
        {
        }

        #endregion Methods

        /// <summary>
        /// The parameter keys are normalized first, then EmitContract builds the contract from
        /// them, logging through the shared logger.
        /// </summary>
        private static BarSettingsContract GetSettingsContract(SettingsParameters parameters)
            => SanitizeParameterNames(parameters)
                .EmitContract<BarSettingsContract>(LoggerManager.Instance.Logger);

        /// <summary>
        /// Example: the key "BarPaletteBackground-colorPicker" loses its 12-character suffix and
        /// becomes "BarPaletteBackground" with the same value, while "Visage" passes through
        /// unchanged. The result is a new SettingsParameters, and this code does not modify the
        /// input.
        /// </summary>
        private static SettingsParameters SanitizeParameterNames(SettingsParameters parameters)
            => new SettingsParameters(parameters.Select(kvp => kvp.Key.EndsWith("-colorPicker")
                ? new KeyValuePair<string, object>(
                    kvp.Key.Substring(0, kvp.Key.Length - "-colorPicker".Length),
                    kvp.Value)
                : kvp));

        /// <summary>
        /// Each button and gadget gets the matching command of the new implementator, or null when
        /// that is null; the loading-state handler then moves from the old implementator to the new
        /// one, and either of them may be null.
        /// </summary>
        private void AssignCommands([CanBeNull] IKioskBrowserCommands oldImplementator, [CanBeNull] IKioskBrowserCommands newImplementator)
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
            // Built from the view model rather than the implementator, so Handicap keeps a working
            // command even when newImplementator is null.
            _barViewModel.Buttons.Handicap.Command = new TargetSwitchCommand(_barViewModel.HandicapTarget);
            _barViewModel.Gadgets.ActiveLogo.Logo.Command = newImplementator?.LorvalorLogoClickCommand;
            _barViewModel.Gadgets.LanguageSelector.Changed = newImplementator?.SelectLanguageCommand;

            // Detaching keeps loading events of a replaced implementator from reaching the current
            // view model.
            if (oldImplementator != null)
                oldImplementator.LoadingStateChanged -= ICommandsImplementator_LoadingStateChanged;
            if (newImplementator != null)
                newImplementator.LoadingStateChanged += ICommandsImplementator_LoadingStateChanged;
        }

        [ThreadSafety(SafetyKind.ThreadSafe)]
        private void ICommandsImplementator_LoadingStateChanged(object sender, Common.Shared.EventArgs.LoadingStateChangedEventArgs e)
        {
            // Copies the event's three values onto the logo's progress indicator; for example
            // Progress 40, IsIndeterminate false and IsInProgress true show a determinate
            // indicator at 40, and IsInProgress false hides it.
            _barViewModel.Gadgets.ActiveLogo.Progress.IsIndeterminate = e.IsIndeterminate;
            _barViewModel.Gadgets.ActiveLogo.Progress.Value = e.Progress;
            _barViewModel.Gadgets.ActiveLogo.Progress.Shown = e.IsInProgress;
        }
    }
}

namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.Model
{
    /// <summary>
    /// Holds every bar setting, with each property's initializer as its default. The colour
    /// properties and the language list carry a ValueConverter attribute that names a converter
    /// type for that property. ModernBarViewer reads KioskTarget from here and builds its
    /// BarViewModel from the whole contract.
    /// </summary>
    public class BarSettingsContract
    {
        #region General properties

        public Enums.BarVisage Visage { get; set; } = Enums.BarVisage.TwoRows;

        #endregion

        #region Button visibility

        public bool HomeButtonVisible { get; set; } = true;
        public bool BackButtonVisible { get; set; } = true;
        public bool UpButtonVisible { get; set; } = true;
        public bool DownButtonVisible { get; set; } = true;
        public bool ForwardButtonVisible { get; set; } = true;
        public bool ReloadButtonVisible { get; set; } = true;
        public bool PowerButtonVisible { get; set; } = true;
        public bool KeyboardButtonVisible { get; set; } = true;
        public bool ZoomInButtonVisible { get; set; } = true;
        public bool ZoomOutButtonVisible { get; set; } = true;
        public bool ScreensaverButtonVisible { get; set; } = true;
        public bool HandicapButtonVisible { get; set; } = true;

        #endregion

        #region Gadgets visibility

        public bool LanguageSelectorVisible { get; set; } = true;
        public bool DateGadgetVisible { get; set; } = true;
        public bool TimeGadgetVisible { get; set; } = true;
        public bool LogoGadgetVisible { get; set; } = true;

        #endregion

        #region Language selector

        /// <summary>
        /// The default offers three culture names.
        /// </summary>
        [ValueConverter(typeof(CommaSeparatedStringToArrayConverter))]
        public string[] LanguageSelectorLanguages { get; set; } =
        {
            "cs-CZ",
            "de-DE",
            "en-US",
        };

        #endregion

        #region Bar palette

        [ValueConverter(typeof(ColorHexToBrushConverter))]
        public Brush BarPaletteBackground { get; set; } = BarPalette.DefBackground;

        [ValueConverter(typeof(ColorHexToBrushConverter))]
        public Brush BarPaletteDecorativeLine { get; set; } = BarPalette.DefDecorativeLine;

        #endregion

        #region Button palette

        [ValueConverter(typeof(ColorHexToBrushConverter))]
        public Brush ButtonPaletteForegroundNormal { get; set; } = ButtonPalette.DefFgNormal;

        [ValueConverter(typeof(ColorHexToBrushConverter))]
        public Brush ButtonPaletteForegroundPressed { get; set; } = ButtonPalette.DefFgActive;

        [ValueConverter(typeof(ColorHexToBrushConverter))]
        public Brush ButtonPaletteForegroundDisabled { get; set; } = ButtonPalette.DefFgDisabled;

        [ValueConverter(typeof(ColorHexToBrushConverter))]
        public Brush ButtonPaletteBackgroundNormal { get; set; } = ButtonPalette.DefBgNormal;

        [ValueConverter(typeof(ColorHexToBrushConverter))]
        public Brush ButtonPaletteBackgroundPressed { get; set; } = ButtonPalette.DefBgActive;

        [ValueConverter(typeof(ColorHexToBrushConverter))]
        public Brush ButtonPaletteBackgroundDisabled { get; set; } = ButtonPalette.DefBgDisabled;

        #endregion

        #region Language palette

        [ValueConverter(typeof(ColorHexToBrushConverter))]
        public Brush LanguagePaletteTextNormal { get; set; } = LanguagePalette.DefTextNormal;

        [ValueConverter(typeof(ColorHexToBrushConverter))]
        public Brush LanguagePaletteTextPressed { get; set; } = LanguagePalette.DefTextActive;

        [ValueConverter(typeof(ColorHexToBrushConverter))]
        public Brush LanguagePaletteSymbolNormal { get; set; } = LanguagePalette.DefSymbolNormal;

        [ValueConverter(typeof(ColorHexToBrushConverter))]
        public Brush LanguagePaletteSymbolPressed { get; set; } = LanguagePalette.DefSymbolActive;

        #endregion

        #region Date-Time palette

        [ValueConverter(typeof(ColorHexToBrushConverter))]
        public Brush DatePaletteNumber { get; set; } = DateTimePalette.DefColorNumber;

        [ValueConverter(typeof(ColorHexToBrushConverter))]
        public Brush DatePaletteSeparator { get; set; } = DateTimePalette.DefColorSeparator;

        [ValueConverter(typeof(ColorHexToBrushConverter))]
        public Brush TimePaletteNumber { get; set; } = DateTimePalette.DefColorNumber;

        [ValueConverter(typeof(ColorHexToBrushConverter))]
        public Brush TimePaletteSeparator { get; set; } = DateTimePalette.DefColorSeparator;

        #endregion

        #region Logo palette

        [ValueConverter(typeof(ColorHexToBrushConverter))]
        public Brush LogoPaletteNormal { get; set; } = ActiveLogoPalette.DefFgLogoNormal;

        [ValueConverter(typeof(ColorHexToBrushConverter))]
        public Brush LogoPalettePressed { get; set; } = ActiveLogoPalette.DefFgLogoPressed;

        [ValueConverter(typeof(ColorHexToBrushConverter))]
        public Brush LogoPaletteActive { get; set; } = ActiveLogoPalette.DefFgIndicatorActive;

        [ValueConverter(typeof(ColorHexToBrushConverter))]
        public Brush LogoPaletteInactive { get; set; } = ActiveLogoPalette.DefFgIndicatorInactive;

        #endregion

        public Dock GadgetsDock { get; set; } = Dock.Top;

        /// <summary>
        /// Names are separated by ", "; the default lists the twelve buttons in the same order as
        /// the visibility flags above.
        /// </summary>
        public string ButtonOrder { get; set; } =
            "Home, Back, Up, Down, Forward, Reload, Power, " +
            "Keyboard, ZoomIn, ZoomOut, Screensaver, Handicap";

        public string HandicapTarget { get; set; } = "display1.handicap";

        #region Gadgets models

        public string DateGadgetFormat { get; set; } = "dd.MM.";

        public string TimeGadgetFormat { get; set; } = "HH:mm";

        #endregion

        /// <summary>
        /// ModernBarViewer passes this as the kiosk id of every KioskButtonPressedEvent the bar
        /// sends.
        /// </summary>
        public string KioskTarget { get; set; } = "*";
    }

    /// <summary>
    /// Implements the kiosk command set through the global event bus. Each instance opens 16
    /// subscriptions, one per command plus one for loading state, and Dispose releases all of them.
    /// </summary>
    public class EventBusCommandsImplementator : IKioskBrowserCommands, IDisposable
    {
        /// <summary>
        /// Each constructor sets it before creating the commands, and every command copies it into
        /// its own field, so commands already created keep their id.
        /// </summary>
        private static string _kioskId;
        private GlobalEventCommand _goBackCommand;
        private GlobalEventCommand _goForwardCommand;
        private GlobalEventCommand _goHomeCommand;
        private GlobalEventCommand _keyboardCommand;
        private GlobalEventCommand _keyDownCommand;
        private GlobalEventCommand _keyLeftCommand;
        private GlobalEventCommand _keyRightCommand;
        private GlobalEventCommand _keyUpCommand;
        private GlobalEventCommand _lorvalorLogoClickCommand;
        private GlobalEventCommand _minimizeCommand;
        private GlobalEventCommand _refreshCommand;
        private GlobalEventCommand _screensaverCommand;
        private GlobalEventCommand _selectLanguageCommand;
        private GlobalEventCommand _zoomInCommand;
        private GlobalEventCommand _zoomOutCommand;
        /// <summary>
        /// Handle of the loading-state subscription; disposing it stops LoadingStateChanged from
        /// being raised by bus events.
        /// </summary>
        private readonly IDisposable _loadingStateChangedDisp;

        public EventBusCommandsImplementator(string kioskId)
        {
            _kioskId = kioskId;
            // The commands have to exist and be subscribed before the synchronize event below is
            // sent.
            SetGlobalEventsCommands();

            _loadingStateChangedDisp = Events.EventBus.Instance.SubscribeToEvent<Events.Events.KioskLoadingStateChanged>(
                Events.SubscribingModules.All,
                OnLoadingStateChanged);

            // Sent last, after every command has subscribed to KioskButtonChangedEvent, so any
            // button-changed events it leads to can reach them.
            Events.EventBus.Instance.SendEvent(new Events.Events.KioskButtonSynchronizeCanExecuteEvent());
        }

        public ICommand GoBackCommand => _goBackCommand;

        public ICommand GoForwardCommand => _goForwardCommand;

        public ICommand GoHomeCommand => _goHomeCommand;

        public ICommand KeyboardCommand => _keyboardCommand;

        public ICommand KeyDownCommand => _keyDownCommand;

        public ICommand KeyLeftCommand => _keyLeftCommand;

        public ICommand KeyRightCommand => _keyRightCommand;

        public ICommand KeyUpCommand => _keyUpCommand;

        public ICommand LorvalorLogoClickCommand => _lorvalorLogoClickCommand;

        public ICommand MinimizeCommand => _minimizeCommand;

        public ICommand RefreshCommand => _refreshCommand;

        public ICommand ScreensaverCommand => _screensaverCommand;

        public ICommand SelectLanguageCommand => _selectLanguageCommand;

        public ICommand ZoomInCommand => _zoomInCommand;

        public ICommand ZoomOutCommand => _zoomOutCommand;

        public event EventHandler<Common.Shared.EventArgs.LoadingStateChangedEventArgs> LoadingStateChanged;

        /// <summary>
        /// Releases the 15 command subscriptions and then the loading-state one; after this the
        /// commands' CanExecute values no longer change.
        /// </summary>
        public void Dispose()
        {
            _goBackCommand.Dispose();
            _goForwardCommand.Dispose();
            _goHomeCommand.Dispose();
            _keyboardCommand.Dispose();
            _keyDownCommand.Dispose();
            _keyLeftCommand.Dispose();
            _keyRightCommand.Dispose();
            _keyUpCommand.Dispose();
            _lorvalorLogoClickCommand.Dispose();
            _minimizeCommand.Dispose();
            _refreshCommand.Dispose();
            _screensaverCommand.Dispose();
            _selectLanguageCommand.Dispose();
            _zoomInCommand.Dispose();
            _zoomOutCommand.Dispose();
            _loadingStateChangedDisp.Dispose();
        }

        /// <summary>
        /// Bus handler: repackages Progress, IsIndeterminate and IsInProgress into
        /// LoadingStateChangedEventArgs and passes them to the overload that raises the event.
        /// </summary>
        private void OnLoadingStateChanged(Events.Events.KioskLoadingStateChanged e)
            => OnLoadingStateChanged(new Common.Shared.EventArgs.LoadingStateChangedEventArgs(
                e.Progress,
                e.IsIndeterminate,
                e.IsInProgress));

        /// <summary>
        /// Raises LoadingStateChanged with this instance as sender; with no subscribers nothing
        /// happens.
        /// </summary>
        protected virtual void OnLoadingStateChanged(Common.Shared.EventArgs.LoadingStateChangedEventArgs e)
            => LoadingStateChanged?.Invoke(this, e);

        /// <summary>
        /// Each command gets its own button type and the shared kiosk id, and each constructor call
        /// opens one bus subscription that Dispose later releases.
        /// </summary>
        private void SetGlobalEventsCommands()
        {
            _goBackCommand = new GlobalEventCommand(Events.Enums.KioskButtonType.Back, _kioskId);
            _goForwardCommand = new GlobalEventCommand(Events.Enums.KioskButtonType.Forward, _kioskId);
            _goHomeCommand = new GlobalEventCommand(Events.Enums.KioskButtonType.Home, _kioskId);
            _keyboardCommand = new GlobalEventCommand(Events.Enums.KioskButtonType.Keyboard, _kioskId);
            _keyDownCommand = new GlobalEventCommand(Events.Enums.KioskButtonType.KeyDown, _kioskId);
            _keyLeftCommand = new GlobalEventCommand(Events.Enums.KioskButtonType.KeyLeft, _kioskId);
            _keyRightCommand = new GlobalEventCommand(Events.Enums.KioskButtonType.KeyRight, _kioskId);
            _keyUpCommand = new GlobalEventCommand(Events.Enums.KioskButtonType.KeyUp, _kioskId);
            _lorvalorLogoClickCommand = new GlobalEventCommand(Events.Enums.KioskButtonType.Logo, _kioskId);
            _minimizeCommand = new GlobalEventCommand(Events.Enums.KioskButtonType.Minimize, _kioskId);
            _refreshCommand = new GlobalEventCommand(Events.Enums.KioskButtonType.Refresh, _kioskId);
            _screensaverCommand = new GlobalEventCommand(Events.Enums.KioskButtonType.Screensaver, _kioskId);
            _selectLanguageCommand = new GlobalEventCommand(Events.Enums.KioskButtonType.SelectLanguage, _kioskId);
            _zoomInCommand = new GlobalEventCommand(Events.Enums.KioskButtonType.ZoomIn, _kioskId);
            _zoomOutCommand = new GlobalEventCommand(Events.Enums.KioskButtonType.ZoomOut, _kioskId);
        }

        /// <summary>
        /// One kiosk button as a command: Execute publishes a pressed event, and the enabled state
        /// follows button-changed events for the same button type.
        /// </summary>
        public class GlobalEventCommand : ICommand, IDisposable
        {
            public event EventHandler CanExecuteChanged;
            private readonly Events.Enums.KioskButtonType _buttonType;
            /// <summary>
            /// False until a KioskButtonChangedEvent with this button type arrives, so WPF controls
            /// bound to the command start out disabled.
            /// </summary>
            private bool _canExecute;
            private readonly IDisposable _eventDisp;
            private string _kioskId;

            public GlobalEventCommand(Events.Enums.KioskButtonType buttonType, string kioskId)
            {
                _kioskId = kioskId;
                _buttonType = buttonType;

                // Every command receives every KioskButtonChangedEvent, and OnCanExecuteChanged
                // keeps only those for its own type.
                _eventDisp = Events.EventBus.Instance.SubscribeToEvent<Events.Events.KioskButtonChangedEvent>(
                    Events.SubscribingModules.All,
                    OnCanExecuteChanged);
            }

            /// <summary>
            /// Does not check _canExecute, and the parameter is ignored: the event carries only the
            /// button type and the kiosk id.
            /// </summary>
            public void Execute(object parameter)
                => Events.EventBus.Instance.SendEvent(new Events.Events.KioskButtonPressedEvent(_buttonType, _kioskId));

            public bool CanExecute(object parameter)
                => _canExecute;

            public void Dispose()
                => _eventDisp.Dispose();

            private void OnCanExecuteChanged(Events.Events.KioskButtonChangedEvent changedEvent)
            {
                // Events for other button types are dropped here.
                if (changedEvent.Type != _buttonType)
                    return;

                // The value is stored and the change is raised even when it equals the current
                // one.
                _canExecute = changedEvent.CanExecute;
                OnCanExecuteChanged();
            }

            /// <summary>
            /// WPF listeners react to CanExecuteChanged by querying CanExecute again and updating
            /// controls, so the event is raised through the application dispatcher and not directly
            /// on the thread that delivered the bus event.
            /// </summary>
            protected virtual void OnCanExecuteChanged()
                => Application.Current.Dispatcher.CheckedInvoke(
                    () => CanExecuteChanged?.Invoke(this, System.EventArgs.Empty));
        }
    }
}
