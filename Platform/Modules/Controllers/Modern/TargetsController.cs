/*
 * Keeps a set of screen targets and a content controller for each one, and starts and stops their
 * windows and playback. SetTargets, Start and Stop all go through SetContent. SetContent keeps old
 * targets whose current task matches a new target with the same user name, then stops and unloads
 * the rest and creates controllers for new targets. The other public operations find a target by
 * user name or by normalized system name while holding _targetsLock. SwitchTarget starts one
 * target and stops the others running on the same screen. Once Dispose sets IsDisposing,
 * SetTargets and SwitchTarget throw.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Attributes.Enums;
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.Modules.Controllers.Modern.Types;
using Lorvalor.Platform.Modules.Events;
using Lorvalor.Platform.Modules.Events.Events;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
using Lorvalor.Platform.Modules.PlatformInterface;

namespace Lorvalor.Platform.Modules.Controllers.Modern
{
    /// <summary>
    /// Target = start / stop visual controller for specific screen target.
    /// </summary>
    internal class TargetsController : DispatcherObject, IDisposable
    {
        private readonly ILogger _logger;
        private ScreenTargetSet _targets;
        private readonly WindowsController _windowsController;
        private readonly VolumeController _volumeController;
        private readonly TargetContentControllerSet _contentControllers = new TargetContentControllerSet();
        /// <summary>
        /// Guards _targets and _contentControllers. C# lock is reentrant, so LookupTargetByName and
        /// GetRunningTargets can lock it again from methods that already hold it, such as
        /// DestroyTarget.
        /// </summary>
        private readonly object _targetsLock = new object();

        internal bool IsRunning { get; private set; }

        // même chose, jako pro IsRunning, jenom pro potřeby zastavení a uvolění.
        internal bool IsDisposing { get; private set; }

        public TargetsController(WindowsController windowsController, VolumeController volumeController, ILogger logger)
        {
            _windowsController = windowsController;
            _logger = logger;
            _volumeController = volumeController;
        }

        [ThreadSafety(SafetyKind.Unknown)]
        public void SetTargets(ScreenTargetSet value)
        {
            VerifyAccess();
            VerifyNotDisposing();

            lock (_targetsLock)
            {
                // Handing in the set that is already held changes nothing.
                if (Equals(value, _targets))
                    return;

                // The previous set is kept so that SetContent can move compatible running targets
                // over to the new set instead of restarting them.
                var oldSet = _targets;
                _targets = value;

                // When the controller is not running, the set is only stored, and Start applies it
                // later.
                if (IsRunning)
                    SetContent(_targets, oldSet);
            }
        }

        /// <summary>
        /// Uvolní prostředky vyplývájící z používání instance.
        /// </summary>
        [ThreadSafety(SafetyKind.WeakStateChange)]
        public void Dispose()
        {
            VerifyAccess();
            VerifyNotDisposing();

            // The flag is set before taking the lock, so SetTargets and SwitchTarget calls made
            // after this point throw in VerifyNotDisposing.
            IsDisposing = true;

            lock (_targetsLock)
            {
                StopAndUnloadTasks(_targets);
                _targets = null;
            }
        }

        #region Control

        public void PlayOnDemand(PlaybackPlayEvent e)
        {
            var target = LookupTargetByName(e.Options.Target);
            if (target == null)
                return;

            var controller = LookupTargetContentController(target);
            if (controller == null)
                return;

            if (e.Options.Popup)
            {
                ShowTarget(e.Options.Target, null, null);
                // Dispatcher.Invoke runs HideTarget on this object's dispatcher thread, whichever
                // thread raises PlaybackFinished. The handler is attached before
                // controller.PlayOnDemand is called.
                e.PlaybackFinished += (s, ex) => Dispatcher.Invoke(() => HideTarget(e.Options.Target));
            }

            controller.PlayOnDemand(e);
        }

        public void StopOnDemand(string mediumReferenceId)
        {
            lock (_targetsLock)
            {
                // Picks the first content controller whose CurrentContentId matches. Only that
                // controller is stopped and unloaded; the target stays in the set, and its
                // IsRunning flag is not changed.
                var controller = _contentControllers.ToList().FirstOrDefault(tpc => tpc.CurrentContentId == mediumReferenceId);
                if (controller == null)
                    return;

                controller.Stop();
                controller.Unload();
            }
        }

        public void MoveTarget(string targetName, Point? location, Size? size)
        {
            var target = LookupTargetByName(targetName);
            if (target == null)
            {
                _logger?.Warning(this, "Nebylo mozne presunout target '" + targetName + "', protoze takovy target neni znamy.");
                return;
            }

            // The window is moved or resized first. The content is resized afterwards, and only
            // when a size is given.
            _windowsController.MoveTarget( target, location, size );

            if (size != null)
                LookupTargetContentController(target)?.ResizeContent(size.Value);
        }

        // create a target, unless one with the same system name exists.
        public void CreateTarget(string targetName)
        {
            lock (_targetsLock)
            {
                // target name se normalizuje:
                string systemTargetName = ScreenTarget.GetSystemTargetName(targetName);

                // Duplicates are detected by normalized system name, so two user names that
                // normalize to the same system name create only one target.
                if (_targets.Any(t => t.SystemTargetName == systemTargetName))
                    return;

                var newTarget = new ScreenTarget(systemTargetName);
                _targets.Add(newTarget);
                // The controller is created at once but not started; it starts only when
                // StartTarget runs for this target.
                _contentControllers.Create(newTarget, _windowsController, _volumeController, _logger);
            }
        }

        // stop, unload and remove a target.
        public void DestroyTarget(string targetName)
        {
            lock (_targetsLock)
            {
                var target = LookupTargetByName(targetName);

                if (target == null)
                    return;

                // Stops the target, unloads and removes its controller, and closes its window
                // before the target leaves the set. CloseEmptyTopLevelForms then receives the
                // reduced set.
                StopAndUnloadTask(target);
                _targets.Remove(target);

                _windowsController.CloseEmptyTopLevelForms(_targets);
            }
        }

        // switch 1st task into backround and start a new one.
        internal void SwitchTarget([NotNull] string targetName, [CanBeNull] string oldTargetName)
        {
            VerifyAccess();
            VerifyNotDisposing();

            // An empty or whitespace-only name throws ArgumentNullException, not
            // ArgumentException.
            if (string.IsNullOrWhiteSpace(targetName))
                throw new ArgumentNullException(nameof(targetName));

            var newTarget = LookupTargetByName(targetName);
            if (newTarget != null)
                SwitchTarget(newTarget, oldTargetName);
            else
            {
                _logger?.Warning(this, "Nebylo mozne prepnout target na '" + targetName + "', protoze takovy target neni znamy.");
            }
        }

        internal void SwitchTarget([NotNull] ScreenTarget newTarget, [CanBeNull] string oldTargetSystemName = null)
        {
            VerifyAccess();
            VerifyNotDisposing();

            if (newTarget == null)
                throw new ArgumentNullException(nameof(newTarget));

            string newTargetScreenName = newTarget.Screen.Name;

            // RUNNING targets on THIS screen:
            var runningTargetsOnThisScreen = GetRunningTargets().Where(t => t.Screen.Name == newTargetScreenName).ToArray();

            // v této cílové obrazovce už jednou target běží!
            if (newTarget.IsRunning && runningTargetsOnThisScreen.Length == 1 && runningTargetsOnThisScreen.First() == newTarget)
                return;

            // na žádném z běžících targetů na obrazovce neběží task, který se má stopnout:
            if (oldTargetSystemName != null && runningTargetsOnThisScreen.All(t => t.SystemTargetName != oldTargetSystemName))
                return;

            var toStop = runningTargetsOnThisScreen.Where( t => t != newTarget).ToArray();

            if (toStop.Length > 0)
                _logger?.Debug(this, $"Switching targets {string.Join(",",toStop.Select(t => t.SystemTargetName))} -> {newTarget}");
            else
                _logger?.Debug(this, $"Starting target {newTarget}");

            // The new target is started before the others on its screen are stopped.
            if (!newTarget.IsRunning)
                StartTarget(newTarget);

            foreach (var target in toStop)
                StopTarget(target);
        }

        internal void ShowTarget(string targetName, Point? location, Size? size)
        {
            var newTarget = LookupTargetByName(targetName);
            if (newTarget == null)
            {
                _logger?.Warning(this, "Nebylo mozne zobrazit target '" + targetName + "', protoze takovy target neni znamy.");
                return;
            }

            // Unlike SwitchTarget, this leaves other running targets on the same screen alone.
            // StartTarget does nothing if the target is already running.
            _windowsController.MoveTarget(newTarget, location, size);

            if (size != null)
                LookupTargetContentController(newTarget)?.ResizeContent(size.Value);

            StartTarget(newTarget);
        }

        internal void HideTarget(string targetName)
        {
            var target = LookupTargetByName(targetName);
            if (target == null)
            {
                _logger?.Warning(this, "Nebylo mozne skryt target '" + targetName + "', protoze takovy target neni znamy.");
                return;
            }

            if (!target.IsRunning)
                return;

            _logger?.Debug(this, $"Hiding target {target}.");
            StopTarget(target);
        }

        #endregion

        #region Start, stop

        internal void Start()
        {
            // IsRunning is set before SetContent. A null oldSet means every target in the set is
            // treated as new and gets a controller.
            IsRunning = true;
            lock (_targetsLock)
                SetContent(_targets, null);
        }

        internal void Stop()
        {
            // A null newSet makes SetContent stop and unload every target and then return before
            // any controller is created.
            IsRunning = false;
            lock (_targetsLock)
                SetContent(null, _targets);
        }

        #endregion

        #region Core

        private TargetPlaybackController LookupTargetContentController(ScreenTarget target)
        {
            return _contentControllers.Lookup(target);
        }

        private void SetContent([CanBeNull] ScreenTargetSet newSet, [CanBeNull] ScreenTargetSet oldSet)
        {
            VerifyAccess();

            if (oldSet != null)
            {
                // Odstranit co už je jednou spuštěné, co je kompatibilní a může se nechat běžet a v pohodě doručit do newSetu do set.Replace;
                foreach (var oldTarget in (ScreenTargetSet)oldSet.Clone())
                {
                    // Old and new targets are paired by UserTargetName, not by system name.
                    var same = newSet?.FirstOrDefault(nt => nt.UserTargetName == oldTarget.UserTargetName);

                    if (same == null || !TargetHelper.CurrentTaskIsSame(same, oldTarget))
                        continue;

                    // The old target object keeps its running controller and window and takes the
                    // new task list. For example, old "lobby" and new "lobby" with the same
                    // current task X: the old object replaces the new one in newSet and leaves
                    // oldSet, so it is not unloaded.
                    oldTarget.Tasks = same.Tasks;
                    newSet.Replace(same, oldTarget);
                    oldSet.Remove(oldTarget);
                }

                // Zastavit a zrušit všechno zbylé runnující:
                StopAndUnloadTasks(oldSet);
            }

            if (newSet == null)
                return;

            // The event goes out before controllers are created for the new set.
            EventBus.Instance.SendEvent(new VisualControllerSettingsApplying());

            foreach (var target in newSet)
            {
                if (string.IsNullOrWhiteSpace(target.Screen.Name))
                    throw new ArgumentNullException(nameof(target.Screen.Name));

                // Hidden targets get no controller, which is why lookups elsewhere use ?. on the
                // result. Controllers are only created here; targets start later through
                // StartTarget.
                if (LookupTargetContentController(target) == null && !target.IsHidden)
                    _contentControllers.Create(target, _windowsController, _volumeController, _logger);
            }

            _windowsController.CloseEmptyTopLevelForms(newSet);

            // v případě, že set pro nějakou obrazovku neobsahuje žádný target, vytvoříme blank target.
            // It joins the set, so the next Stop or set change unloads it like any other target.
            if (!newSet.Any())
            {
                // The blank target gets a controller here but is not started.
                var blankTarget = new ScreenTarget("blank_screen");
                newSet.Add(blankTarget);
                _contentControllers.Create(blankTarget, _windowsController, _volumeController, _logger);
            }
        }

        #endregion

        private void VerifyNotDisposing()
        {
            if (IsDisposing)
                throw new InvalidOperationException("ModernControllerCore is Disposed.");
        }

        private ScreenTarget LookupTargetByName(string targetName)
        {
            // target name se normalizuje:
            string systemTargetName = ScreenTarget.GetSystemTargetName(targetName);

            lock (_targetsLock)
            {
                // Matches either the raw user name or the normalized system name. When nothing is
                // found a warning is logged, and callers such as MoveTarget log their own warning
                // as well.
                ScreenTarget result = _targets.FirstOrDefault(t => t.UserTargetName == targetName || t.SystemTargetName == systemTargetName);
                if (result == null)
                    _logger?.Warning(this, "Zadost nalezt task '" + targetName + "', ktery neni registrovan!");

                return result;
            }
        }

        private System.Collections.Generic.IEnumerable<ScreenTarget> GetRunningTargets()
        {
            lock (_targetsLock)
                return _targets.Where(t => t.IsRunning && !t.IsHidden).ToArray();
        }

        [ThreadSafety(SafetyKind.Unknown)]
        private void StopAndUnloadTasks([CanBeNull] ScreenTargetSet set)
        {
            if (set == null)
                return;

            foreach (var target in set.ToArray())
                StopAndUnloadTask(target);

            // Durable playlist storage is reset once, after every target in the set has been
            // stopped and unloaded.
            DurablePlaylistsStorage.ResetAll();
        }

        [ThreadSafety(SafetyKind.WeakStateChange)]
        private void StopAndUnloadTask([CanBeNull] ScreenTarget target)
        {
            // Runs after StopTarget: it unloads the content, removes the controller from the set,
            // then closes the window. The ?. covers hidden targets, which have no controller.
            void UnloadAndRemove()
            {
                LookupTargetContentController(target)?.Unload();
                _contentControllers.Remove(target);
                _windowsController.CloseTargetWindow(target);
            }

            StopTarget(target);
            UnloadAndRemove();
        }

        #region Target controlling

        private void StartTarget([CanBeNull] ScreenTarget target)
        {
            if (target == null)
                return;

            if (target.IsRunning)
                return;

            _logger?.Debug(this, $"Starting target '{target}'.");

            // The flag is set before the window starts. When StartTargetWindow returns false, the
            // content is not started but IsRunning stays true, so a later StartTarget on this
            // target returns early.
            target.IsRunning = true;
            if (!_windowsController.StartTargetWindow(target))
                return;

            LookupTargetContentController(target)?.Start();
        }

        // stop target without UNLOAD = fully stop
        private void StopTarget([CanBeNull] ScreenTarget target)
        {
            if (target == null)
                return;

            if (!target.IsRunning)
                return;

            _logger?.Debug(this, $"Stopping target '{target}'.");

            target.IsRunning = false;
            // As in StartTarget, IsRunning is cleared even when StopTargetWindow returns false and
            // the content is left running.
            if (!_windowsController.StopTargetWindow(target))
                return;

            LookupTargetContentController(target)?.Stop();
        }

        #endregion
    }
}
