/*
 * Drives playback for one screen target, holding one TaskPlaybackController at a time and
 * replacing it whenever a new item starts. Scheduled playback asks TaskHelper for the current task
 * among the target's tasks. When a task finishes, the handler runs on the WPF dispatcher and picks
 * the next one, which keeps a continuous chain. On-demand playback builds a one-item medium from a
 * PlaybackPlayEvent and reports completion back to the event. Window content and size go through
 * WindowsController, keyed by this target.
 */
namespace Lorvalor.Platform.Modules.Controllers.Modern
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    using Lorvalor.Platform.Common.Attributes;
    using Lorvalor.Platform.Common.Attributes.Enums;
    using Lorvalor.Platform.Common.Interfaces;
    using Lorvalor.Platform.Common.Utils;
    using Lorvalor.Platform.Configuration.Interfaces;
    using Lorvalor.Platform.Configuration.Settings;
    using Lorvalor.Platform.Configuration.Types;
    using Lorvalor.Platform.Configuration.Types.Content;
    using Lorvalor.Platform.Configuration.Types.Settings;
    using Lorvalor.Platform.Modules.Controllers.Modern.Types;
    using Lorvalor.Platform.Modules.Events.Events;
    using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;

    internal class TargetPlaybackController
    {
        private readonly ILogger _logger;
        private readonly ScreenTarget _target;
        private TaskPlaybackController _taskController;
        private readonly WindowsController _windowsController;
        private readonly VolumeController _volumeController;

        /// <summary>
        /// Null before any task has been created.
        /// </summary>
        public string CurrentContentId => this._taskController?.CurrentContentId;

        public TargetPlaybackController(ScreenTarget target, WindowsController windowsController, VolumeController volumeController, ILogger logger)
        {
            this._windowsController = windowsController;
            this._volumeController = volumeController;
            this._target = target;
            this._logger = logger;

            // The window is created as soon as the controller exists, before any content is
            // chosen.
            this._windowsController.CreateWindowForTarget(target);
        }

        public void Start()
        {
            try
            {
                // An ArgumentNullException from choosing or building the task is only logged as a
                // warning, and playback carries on with whatever controller is held.
                this.PlayNextTask();
            }
            catch (ArgumentNullException ane)
            {
                this._logger.Warning(this, ane.Message);
            }

           // If PlayNextTask created a controller, it has already been started and this calls
           // Start on it again; if there was no task, this starts the previous controller, if any.
           this._taskController?.Start();
        }


        public void Stop()
        {
            this._taskController?.Stop();
        }


        public void Unload()
        {
            this._taskController?.Unload();
        }

        public void PlayOnDemand(PlaybackPlayEvent e)
        {
            this._logger?.Debug(this, $"PlaybackPlayEvent ('{e.Url}' as '{e.Mime}' on '{e.Options.Target}')");

            string id = e.MediumReferenceId;

            // Options.Length is read as seconds.
            var length = PlayLength.FromSeconds(e.Options.Length);
            var volume = e.Options.Volume;

            Stretch stretch;
            // Parsing ignores case, so "uniform" matches Uniform; on failure stretch keeps
            // default(Stretch), which is Stretch.None.
            if (!Enum.TryParse(e.Options.Stretch, true, out stretch))
            {
                this._logger?.Warning(this, $"Neznama hodnota vyctu Stretch '{e.Options.Stretch}'");
            }

            // The medium reference id fills both id arguments. new Uri throws on a malformed URL,
            // before the current controller is replaced.
            var taskContent = new SimpleContentSettings<MediumSettings>(
                new MediumSettings(id,id,e.Url, new Uri(e.Url), string.Empty, e.Mime, stretch, 0, length, null, volume, e.Options.Parameters));

            this.CreateNewTaskController(taskContent, length);

            // This handler is added after TaskControllerOnTaskFinished, so when the on-demand item
            // ends, the next scheduled task is started first and then the event is told that
            // playback finished.
            this._taskController.TaskFinished += (s,_) =>
            {
                e.OnPlaybackFinished();
            };

            this._taskController.Start();
        }

        public void ResizeContent(Size size)
        {
            this._taskController?.ResizeContent(size);
        }

        private ContentTaskSettings GenerateCurrentTask()
        {
            var helper = new TaskHelper(this._target.Tasks);
            return helper.GenerateCurrent();
        }

        [ThreadSafety(SafetyKind.AnyThread)]
        private void CreateNewTaskController(IContentStructureSettings<MediumSettings> taskContent, PlayLength playLength)
        {
            Defensive.VerifyMainThread();

            // The old controller is detached before Stop and Unload, so it can no longer start the
            // next task once replaced.
            if (this._taskController != null)
            {
                this._taskController.TaskFinished -= this.TaskControllerOnTaskFinished;
                this._taskController.Stop();
                this._taskController.Unload();
            }
            

            // The content and size callbacks call WindowsController only when the task controller
            // invokes them, always with this target.
            this._taskController = new TaskPlaybackController(
                this._volumeController,
                taskContent,
                playLength,
               (ue)=> { this._windowsController.SetWindowContent(this._target,ue); },
               ()=> this._windowsController.GetWindowSize(this._target),
                this._logger);

            this._taskController.TaskFinished += this.TaskControllerOnTaskFinished;
        }

        private void TaskControllerOnTaskFinished(object sender, EventArgs eventArgs)
        {
            // Invoke blocks until the next task has been set up on the dispatcher thread. Without
            // a running Application nothing is dispatched and the chain stops.
            Application.Current?.Dispatcher?.Invoke(new Action(() =>
            {
                try
                {
                    this.PlayNextTask();
                }
                catch (Exception e)
                {
                    // Any failure is logged and ends the chain; no further task starts until Start
                    // is called again.
                    this._logger.Error(this, e);
                }
            }));
        }

        

        private void PlayNextTask()
        {
            var nextTask = this.GenerateCurrentTask();
            // With no current task, the existing controller is left as it is.
            if (nextTask == null) return;

            this.CreateNewTaskController(nextTask.Content, PlayLength.FromPreciseTime(nextTask.EndTime));
            this._taskController.Start();
        }
    }
}
