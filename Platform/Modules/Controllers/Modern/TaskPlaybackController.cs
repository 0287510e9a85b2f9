/*
 * Wraps one task's prepared medium. The constructor converts the task content for the current
 * window size, applies the global volume and hands the display element to the caller. Start sizes
 * and starts the content for the given play length and turns the content's end notification into
 * TaskFinished, while Stop and Unload end playback and drop that subscription. All members
 * tolerate a controller built without content.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Lorvalor.Platform.Modules.Media.LorvalorPlayerMini;
using Lorvalor.Platform.Configuration.Interfaces;
using Lorvalor.Platform.Configuration.Settings;
using Lorvalor.Platform.Configuration.Types;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.Modules.Interfaces.Base.Content;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;

namespace Lorvalor.Platform.Modules.Controllers.Modern
{
    /// <summary>
    /// Controlls a <see cref="PreparedContent{T}"/> object in a task.
    /// </summary>
    internal class TaskPlaybackController
    {
        #region Fields

        /// <summary>
        /// Null when the constructor got no task content; every member checks for that.
        /// </summary>
        private readonly PreparedContent<MediumSettings> _currentContent;
        private readonly Func<Size> _getWindowSize;
        private readonly ILogger _logger;
        private readonly PlayLength _playLength;
        private readonly VolumeController _volumeController;
        private IDisposable _playingEndedDisp;
        private bool _isRunning;

        #endregion Fields

        #region Events

        public event EventHandler TaskFinished;

        #endregion Events

        #region Constructors

        public TaskPlaybackController(
            VolumeController volumeController,
            IContentStructureSettings<MediumSettings> taskContent,
            PlayLength playLength,
            Action<UIElement> setContentAction,
            Func<Size> getWindowSize,
            ILogger logger)
        {
            _volumeController = volumeController;
            _playLength = playLength;
            _getWindowSize = getWindowSize;
            _logger = logger;

            if (taskContent != null)
            {
                // The window size is read once here for conversion and again in Start, so a window
                // resized in between gets the newer size.
                Size size = getWindowSize();

                var converter = new MediumContentConverter(_logger);
                _currentContent = converter.Convert(taskContent,size,true);
                // Volume falls back to 1.0 when no volume controller was given.
                _currentContent.Content.Volume = _volumeController?.GlobalVolume ?? 1.0;
                setContentAction?.Invoke(_currentContent.Content.Display);
            }
        }

        #endregion Constructors

        #region Properties

        public string CurrentContentId => _currentContent?.ContentDetails?.Id;

        #endregion Properties

        #region Methods

        public void Start()
        {
            // Repeated Start calls are ignored until Stop clears the flag.
            if (_isRunning)
            {
                return;
            }

            _isRunning = true;
            _logger.Info(this, $"Spoustim task (konec v {_playLength.PreciseEndTime}) s obsahem {_currentContent?.ContentDetails?.Name ?? "(prazdny)"}");
            ResizeContent(_getWindowSize());
            _currentContent?.Content?.Start(_playLength);
            // The subscription is kept so that Stop and Unload can detach TaskFinished from the
            // content's end signal.
            _playingEndedDisp = _currentContent?.Content?.PlayingEndedObs.Subscribe(_ => this.OnTaskFinished());
        }

        public void Stop()
        {
            // The end subscription is disposed before the content is stopped, so nothing from that
            // subscription reaches TaskFinished after this point.
            _isRunning = false;
            _playingEndedDisp?.Dispose();
            _currentContent?.Content?.Stop();
        }

        public void Unload()
        {
            _currentContent?.Content?.Unload();
            _playingEndedDisp?.Dispose();
        }

        internal void ResizeContent(Size size)
        {
            // Only a FrameworkElement display can be resized; any other element, or no content at
            // all, leaves the sizes as they are.
            FrameworkElement fe = _currentContent?.Content?.Display as FrameworkElement;

            if (fe == null)
            {
                return;
            }

            fe.Width = size.Width;
            fe.Height = size.Height;
        }

        protected virtual void OnTaskFinished()
        {
            TaskFinished?.Invoke(this, EventArgs.Empty);
        }

        #endregion Methods
    }
}
