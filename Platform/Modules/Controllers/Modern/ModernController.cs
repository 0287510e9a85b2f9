/*
 * Exports the screen controller module through MEF and turns the host's module calls into work on
 * a ModernControllerCore. Init and ApplyNewSettings validate the settings, rebuild the
 * screen-resolution watcher and build the target set. Through the application dispatcher they then
 * create the core on first use and push volume, targets, behavior, the topmost flag and engine
 * settings into it. StartAsync starts the core on its dispatcher, Unload stops and disposes it,
 * and a shutdown request from the core ends the whole application. Every public operation throws
 * once Unload has run, and State reports each transition through a subject.
 */
using System;
using System.ComponentModel.Composition;
using System.Reactive;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using System.Windows;
using Lorvalor.Platform.Common.Shared.Helpers;
using Lorvalor.Platform.Common.Shared.Ui;
using Lorvalor.Platform.Configuration.Settings;
using Lorvalor.Platform.Configuration.Types;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.Modules.Controllers.Modern.Types;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
using Lorvalor.Platform.Modules.Interfaces.Base.Types;
using Lorvalor.Platform.Modules.Interfaces.Controller.Interfaces;
using Lorvalor.Platform.Modules.Interfaces.Controller.Settings;

namespace Lorvalor.Platform.Modules.Controllers.Modern
{
    /// <summary>
    /// API pro kontroler obrazovek verze Portable.
    /// </summary>
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    [Export(typeof (IClientControllerModule))]
    [ExportMetadata("Type", "ModernController")]
    [ExportMetadata("Version", "1.0.0.0")]
    [ExportMetadata("RuntimeType", typeof(ModernController))]
    public class ModernController : IClientControllerModule
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
    {
        #region Fields

        /// <summary>
        /// Exit code passed to Application.Shutdown when the core asks for shutdown.
        /// </summary>
        private const int EXIT_EOK = 0;
#pragma warning disable 414
        private readonly Subject<StateChange> _stateChangeSubj = new Subject<StateChange>();
#pragma warning restore 414
        private ModernControllerCore _controllerCore;
        /// <summary>
        /// Set by Unload and never cleared, so an unloaded instance cannot be used again.
        /// </summary>
        private bool _isUnloaded;
        private ILogger _logger;
        private string _moduleId;
        private ModuleState _state;

        private ScreenResolutionChangeManager _screenResolutionChangeManager;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Aktualni stav modulu.
        /// </summary>
        public ModuleState State
        {
            get { return _state; }
            // Every assignment publishes an old/new pair, even when the value does not change.
            private set
            {
                ModuleState oldState = _state;
                _state = value;
                _stateChangeSubj.OnNext(new StateChange(oldState, _state));
            }
        }

        public Window MainWindow => _controllerCore?.MainWindow;

        public double GlobalVolume {
            // Before the core exists, volume reads as 0.0 and writes are dropped; Mute likewise
            // reads as true and ignores writes.
            get { return _controllerCore?.GlobalVolume ?? 0.0; }
            set {
                if (_controllerCore == null) {
                    return;
                }
                _controllerCore.GlobalVolume = value;
            }
        }
        public bool Mute
        {
            get { return _controllerCore?.IsMuted ?? true; }
            set {
                if (_controllerCore == null) {
                    return;
                }

                _controllerCore.IsMuted = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Inicializace modulu.
        /// </summary>
        /// <param name="settings">Nastaveni pro modul.</param>
        public InitResult Init(ControllerModuleSettings settings)
        {
            return ApplyNewSettings(settings);
        }

        /// <summary>
        /// Aplikuje nove nastaveni do pracujiciho modulu.
        /// </summary>
        /// <param name="settings">Nastaveni pro modul.</param>
        public InitResult ApplyNewSettings(ControllerModuleSettings settings)
        {
            CheckNotUnloaded();

            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            // These options are rejected outright rather than ignored, so settings that use them
            // fail before any state changes.
            if (settings.PauseOnLostFocus)
            {
                throw new NotSupportedException("PauseOnLostFocus");
            }

            if (settings.AppIdleBehaviour != null)
            {
                throw new NotSupportedException("AppIdleBehaviour");
            }

            // The logger is stored before the core is built, because the core constructor receives
            // this logger.
            _moduleId = settings.Id;
            _logger = settings.Logger;

            // Any previous watcher is disposed on every apply, and a new one is made only while
            // the global flag asks for restarts on resolution change.
            _screenResolutionChangeManager?.Dispose();
            if (GlobalSettings.Instance.RestartOnScreenResolutionChange)
            {
                _screenResolutionChangeManager = new ScreenResolutionChangeManager(_logger);
            }

            // The target set is built on the calling thread from the complete task list, and is
            // then shared by FixBehaviorList and SetTargets.
            var tasks = GenerateTaskDictionary(settings.TaskListComplete);
            var app = Application.Current;
            var failed = false;

            // Without a current Application the core is neither created nor updated, failed stays
            // false, and the call still reports Success.
            if (app != null)
            {
                app.Dispatcher.CheckedInvoke(
                    () => 
                    {
                        try {
                            // The core is created once and reused by later applies, and its
                            // shutdown handler is attached only at creation.
                            if (this._controllerCore == null)
                            {
                                this._controllerCore = new ModernControllerCore(this._logger);
                                this._controllerCore.ShutdownRequested += this.ControllerCoreOnShutdownRequested;
                            }

                            // FixBehaviorList runs before SetBehavior so that the default display
                            // rules are part of the list handed to the core.
                            BehaviorController.FixBehaviorList(settings.BehaviorList, tasks);
                            this._controllerCore.GlobalVolume = settings.GlobalVolume;
                            this._controllerCore.SetTargets(tasks);
                            this._controllerCore.SetBehavior(settings.BehaviorList);
                            this._controllerCore.AlwaysOnTop = settings.AlwaysOnTop;
                            this._controllerCore.SetSuperEngineSettings(settings.SuperEngineSettings);
                        } 
                        catch (Exception e) {
                            this._logger?.Error(this, e, "ModernController ApplyNewSettings");
                            // The flag is set inside the lambda and read after the invoke returns;
                            // an exception from an earlier step skips the remaining steps.
                            failed = true;
                        }
                    });
            }

            // Settings that failed to apply leave the module not ready.
            if (failed)
                return InitResult.Failed;

            State = ModuleState.ReadyToRun;

            return InitResult.Success;
        }
        /// <summary>
        /// Uvede modul do provozu.
        /// </summary>
        public Task StartAsync()
        {
            CheckNotUnloaded();

            // StartNew runs StartInternalAsync on a pool thread, which hands the real start to the
            // core's dispatcher; the returned task is the start task, not the continuation.
            Task initTask = Task.Factory.StartNew(StartInternalAsync);
            // State becomes Running after the start task completes.
            initTask.ContinueWith(_ => State = ModuleState.Running);

            return initTask;
        }

        /// <summary>
        /// Ukonceni prace modulu.
        /// </summary>
        public void Unload()
        {
            CheckNotUnloaded();
            _isUnloaded = true;
            // Disposed here, so the watcher goes even when no core was ever created.
            _screenResolutionChangeManager?.Dispose();

            // Runs on the core's dispatcher because the core methods check thread access; the
            // handler is detached before Stop and Dispose, so this module no longer reacts to the
            // core's shutdown event.
            this._controllerCore?.Dispatcher?.CheckedInvoke(
                () =>
                {
                    this._controllerCore.ShutdownRequested -= this.ControllerCoreOnShutdownRequested;
                    this._controllerCore.Stop();

                    // Dispose throws once disposing has begun, so it is called only if disposing
                    // has not started.
                    if (!this._controllerCore.IsDisposing)
                    {
                        this._controllerCore.Dispose();
                    }

                    this._controllerCore = null;
                });
            // State returns to Initial even when no core existed.
            State = ModuleState.Initial;
        }
        
        /// <summary>
        /// Each task's settings are added to one ScreenTargetSet in list order.
        /// </summary>
        private static ScreenTargetSet GenerateTaskDictionary(System.Collections.Generic.IEnumerable<ContentTaskSettings> settingsTaskListComplete)
        {
            var res = new ScreenTargetSet();

            foreach (var contentTaskSettings in settingsTaskListComplete)
            {
                res.FromSettings(contentTaskSettings);
            }

            return res;
        }

        private void ControllerCoreOnShutdownRequested(object sender, EventArgs eventArgs)
        {
            _logger?.Debug(this, nameof(ControllerCoreOnShutdownRequested));
            // Detached first, so a repeated request does not schedule a second shutdown.
            _controllerCore.ShutdownRequested -= ControllerCoreOnShutdownRequested;

            Application.Current.Dispatcher.Invoke(new Action(() => { Application.Current.Shutdown(EXIT_EOK); }));
        }

        private void CheckNotUnloaded()
        {
            if (_isUnloaded)
            {
                throw new InvalidOperationException("The controller is unloaded!");
            }
        }

        private void StartInternalAsync()
        {
            this._controllerCore?.Dispatcher?.CheckedInvoke(() =>
            {
                CheckNotUnloaded();

                // Starts the core only when it exists and is not running; CheckNotUnloaded is
                // repeated here because Unload may have run before the dispatcher reached this
                // lambda.
                if (_controllerCore?.IsRunning == false)
                {
                    _controllerCore?.Start();
                }
            });
        }

        private void StartInternal()
        {
            CheckNotUnloaded();

            if (_controllerCore?.IsRunning == false)
            {
                _controllerCore?.Start();
            }
        }

        #endregion Methods

    }
}
