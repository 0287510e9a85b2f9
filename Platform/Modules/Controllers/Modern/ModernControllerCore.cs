/*
 * Owns the sub-controllers that drive screens, windows, volume, behavior rules and an engine, and
 * exposes them as one start, stop and dispose unit bound to its dispatcher thread. The constructor
 * creates the window, behavior, volume, targets and engine controllers, and routes global events
 * to private handlers that forward to the targets controller. Settings arrive through SetTargets,
 * SetBehavior and SetSuperEngineSettings, and Start then starts targets, engine and behavior in
 * that order. When the user closes the main window, ShutdownRequested is raised, and after Dispose
 * every checked call throws.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Attributes.Enums;
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Modules.Events.Events;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.Modules.Controllers.Modern.Types;
using System.Windows.Threading;

namespace Lorvalor.Platform.Modules.Controllers.Modern
{
    /// <summary>
    /// Jadro pouzivajici portable managery.
    /// </summary>
    internal sealed class ModernControllerCore : System.Windows.Threading.DispatcherObject, IDisposable, IStartStop
    {
        #region Fields

        internal BehaviorController _behaviorController;
        private readonly GlobalEventsController _globalEventsController;
        private readonly ILogger _logger;
        private readonly TargetsController _targetsController;
        internal VolumeController _volumeController;
        private readonly WindowsController _windowsController;

        private readonly SuperEngineController _superEngine;

        #endregion Fields

        #region Events

        /// <summary>
        /// Event fired if we want to close application.
        /// </summary>
        public event EventHandler ShutdownRequested;

        #endregion Events

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        [ThreadSafety(SafetyKind.MainThreadOnly)]
        public ModernControllerCore(ILogger logger)
        {
            // The core must be created on the dispatcher thread it will be bound to, because every
            // checked method later compares the calling thread against that one.
            VerifyAccess();

            logger.Debug(this, "Vytvarim ModernControllerCore.");

            _logger = logger;
            _windowsController = new WindowsController(logger);

            // A user closing the main window leads to ShutdownRequested.
            _windowsController.UserWindowClosed += this.TopLevelWindowOnUserClosed;

            _behaviorController = new BehaviorController(logger);
            _volumeController = new VolumeController();
            // The targets controller is given these same window and volume controllers, so volume
            // and window changes made here reach the targets.
            _targetsController = new TargetsController(
                _windowsController,
                 _volumeController,
                logger);
            _superEngine = new SuperEngineController(logger);

            // Each global event kind is bound to one handler below. The target handlers act only
            // while IsRunning is set, while the playback handlers need only the dispatcher thread
            // and a core that is not disposing.
            _globalEventsController = new GlobalEventsController(logger)
            {
                SwitchTarget = this.OnSwitchTargetEvent,
                ShowTarget = this.OnShowTargetEvent,
                CreateTarget = this.OnCreateTargetEvent,
                DestroyTarget = this.OnDestroyTargetEvent,
                PlaybackPlay = this.OnPlaybackPlayEvent,
                PlaybackStop = this.OnPlaybackStopEvent
            };
        }

        #endregion Constructors

        #region Properties

        internal bool IsRunning { get; private set; }
        internal bool IsDisposing { get; private set; }

        public bool AlwaysOnTop { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Starts execution of this instance.
        /// </summary>
        /// <see cref="Stop"/>
        /// <returns>If succeded.</returns>
        [ThreadSafety(SafetyKind.MainThreadOnly)]
        public bool Start()
        {
            VerifyAccess();
            VerifyNotDisposing();

            _logger?.Debug(this, nameof(ModernControllerCore) + " metoda Start.");
            // A second Start throws. IsRunning is set before the sub-controllers start, so target
            // events arriving during start-up are already handled.
            if (IsRunning)
            {
                throw new NotSupportedException("Already running.");
            }

            IsRunning = true;

            _targetsController.Start();
            _superEngine.Start();
            // Callers receive the behavior controller's result, which is true or an exception.
            return _behaviorController.Start();
        }
        
        /// <summary>
        /// Requests execution of this instance to stop.
        /// </summary>
        /// <see cref="Start"/>
        public void Stop()
        {
            // Stop has no thread or dispose check, and stops the sub-controllers in the same order
            // as Start.
            IsRunning = false;

            _logger?.Debug(this, nameof(ModernControllerCore) + " metoda Stop.");

            _targetsController.Stop();
            _superEngine.Stop();
            _behaviorController.Stop();
        }

        /// <summary>
        /// Unload from memory.
        /// </summary>
        [ThreadSafety(SafetyKind.MainThreadOnly)]
        public void Dispose()
        {
            VerifyAccess();
            VerifyNotDisposing();

            // Set first, so every checked method, including a second Dispose, throws from here on.
            IsDisposing = true;

            _logger?.Debug(this, nameof(ModernControllerCore) +" metoda Dispose.");

            // Global events are released before windows and targets are torn down, and the window
            // event handler is removed just before the windows controller itself is disposed.
            _globalEventsController.Dispose();
            _windowsController.CloseAllTargetWindows();
            _windowsController.CloseAllTopLevelWindows();
            _targetsController.Dispose();
            _superEngine.Dispose();

            _windowsController.UserWindowClosed -= TopLevelWindowOnUserClosed;
            _windowsController.Dispose();
        }

        public void SetTargets(ScreenTargetSet targets)
        {
            VerifyAccess();
            VerifyNotDisposing();

            _targetsController.SetTargets(targets);
        }

        public void SetBehavior(List<BehaviorSettings> settingsBehaviorList)
        {
            this.VerifyAccess();
            VerifyNotDisposing();
            // Assigning Configuration rebuilds the behavior conditions and starts them if the
            // behavior controller is running.
            _behaviorController.Configuration = settingsBehaviorList;
        }

        public void SetSuperEngineSettings(string settings) {
            this.VerifyAccess();
            VerifyNotDisposing();
            this._superEngine.SetSettings(settings);
        }

        [ThreadSafety(SafetyKind.MainThreadOnly)]
        private void OnPlaybackPlayEvent(PlaybackPlayEvent e)
        {
            VerifyAccess();
            VerifyNotDisposing();

            // A missing url or mime throws rather than being ignored, unlike the null targets in
            // the target events.
            if (e.Url == null)
                throw new ArgumentNullException(nameof(e.Url));
            if (e.Mime == null)
                throw new ArgumentNullException(nameof(e.Mime));
            // A missing target is filled with the system default name on the event's own options
            // object before the event is passed on.
            if (e.Options.Target == null)
                e.Options.Target = ScreenTarget.GetSystemDefaultTargetName();

            _targetsController.PlayOnDemand(e);
        }

        [ThreadSafety(SafetyKind.MainThreadOnly)]
        private void OnPlaybackStopEvent(PlaybackStopEvent e)
        {
            VerifyAccess();
            VerifyNotDisposing();

            if (e.MediumReferenceId == null)
                throw new ArgumentNullException(nameof(e.MediumReferenceId));

            _targetsController.StopOnDemand(e.MediumReferenceId);
        }

        [ThreadSafety(SafetyKind.MainThreadOnly)]
        private void OnSwitchTargetEvent(SwitchTargetEvent e)
        {
            _logger?.Debug(this, nameof(SwitchTargetEvent)  + "(" + (e.Source ?? "*") + " => " + e.Target + ")");

            // Switch, show, create and destroy events are dropped silently while not running, and
            // a null target is only logged as a warning.
            if (!IsRunning)
            {
                return;
            }

            if (e.Target == null)
            {
                _logger?.Warning(this, "Neni mozne prepnout na target 'null'");
                return;
            }

            _targetsController.SwitchTarget(e.Target,e.Source);
        }

        [ThreadSafety(SafetyKind.MainThreadOnly)]
        private void OnShowTargetEvent(ShowTargetEvent e)
        {
            _logger?.Debug(this, $"{nameof(ShowTargetEvent)}({e.Target},{e.Show},{e.Location},{e.Size})");

            if (!IsRunning)
            {
                return;
            }

            if (e.Target == null)
            {
                _logger?.Warning(this, "Neni mozne zobrazit/skryt target 'null'");
                return;
            }

            // A null Show means move or resize only; true shows the target at the given location
            // and size; false hides it and ignores location and size.
            if (!e.Show.HasValue)
            {
                _targetsController.MoveTarget(e.Target,e.Location,e.Size);
                return;
            }

            if (e.Show.Value)
            {
                _targetsController.ShowTarget(e.Target, e.Location, e.Size);
            }
            else
            {
                _targetsController.HideTarget(e.Target);
            }
        }

        [ThreadSafety(SafetyKind.MainThreadOnly)]
        private void OnCreateTargetEvent(CreateTargetEvent e)
        {
            _logger?.Debug(this, nameof(CreateTargetEvent) + "(" + e.Target + ")");

            if (!IsRunning)
            {
                return;
            }

            if (e.Target == null)
            {
                _logger?.Warning(this, "Neni mozne vytvorit target 'null'");
                return;
            }
            
            _targetsController.CreateTarget(e.Target);
        }
        [ThreadSafety(SafetyKind.MainThreadOnly)]
        private void OnDestroyTargetEvent(DestroyTargetEvent e)
        {
            _logger?.Debug(this, nameof(DestroyTargetEvent) + "(" + e.Target + ")");

            if (!IsRunning)
            {
                return;
            }

            if (e.Target == null)
            {
                _logger?.Warning(this, "Neni mozne znicit target 'null'");
                return;
            }

            _targetsController.DestroyTarget(e.Target);
        }

        /// <summary>
        /// IsDisposing is never reset, so a disposed core cannot be used again.
        /// </summary>
        private void VerifyNotDisposing()
        {
            if (IsDisposing)
            {
                throw new InvalidOperationException(nameof(ModernControllerCore) + " is Disposed.");
            }
         }

        [ThreadSafety(SafetyKind.CrossThread)]
        private void TopLevelWindowOnUserClosed(object sender, EventArgs eventArgs)
        {
            // Unsubscribed first, so this handler raises the shutdown request at most once.
            _windowsController.UserWindowClosed -= this.TopLevelWindowOnUserClosed;
            _logger.Info(this, "Uzivatel zavrel hlavni okno aplikace. Ukoncuji aplikaci.");
            this.OnShutdownRequested();
        }

        private void OnShutdownRequested()
        {
            // ModernController handles this by shutting the application down with exit code 0.
            ShutdownRequested?.Invoke(this, EventArgs.Empty);
        }

        public bool IsMuted
        {
            // Both properties pass straight through to the shared volume controller.
            get { return _volumeController.IsMuted; }
            set { _volumeController.IsMuted = value; }
        }

        public double GlobalVolume
        {
            get { return _volumeController.GlobalVolume; }
            set { _volumeController.GlobalVolume = value; }
        }


        /// <summary>
        /// Exposes the windows controller's main window, which ModernController returns as
        /// MainWindow.
        /// </summary>
        public Window MainWindow => _windowsController.MainWindow;

        #endregion Methods
    }
}
