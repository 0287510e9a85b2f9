/*
 * Picks the first viewer factory that accepts the medium's MIME type, builds the viewer on the UI
 * thread and drives it while a PlayLengthHandler signals when playback ends. Start begins a new
 * length count that also listens for the viewer's own end, and forwards the handler's end signal
 * to PlayingEndedObs. Volume, mute, play, stop and close reach the viewer only through OnViewer,
 * which does nothing without a viewer and otherwise runs the call on the dispatcher captured at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Lorvalor.Platform.Common.Shared.Ui;
using Lorvalor.Platform.Common.Utils;
using Lorvalor.Platform.Configuration.Types;
using Lorvalor.Platform.Configuration.Types.Log;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
using Lorvalor.Platform.Modules.Media.Interfaces.Viewer.Interfaces;
using Lorvalor.Platform.Modules.PlatformInterface.Content;

namespace Lorvalor.Platform.Modules.Media.LorvalorPlayerMini
{
    /// <summary>
    /// Plays one medium in the viewer that supports its MIME type. Without a medium, or without
    /// such a viewer, it shows nothing and still ends at its length.
    /// </summary>
    internal class MediumPlayer : IContent
    {
        /// <summary>
        /// Taken once from Application.Current, so an Application must exist when the player is
        /// built; every call to the viewer goes through it.
        /// </summary>
        private readonly Dispatcher _dispatcher;
        private readonly ILogger _logger;
        private IMediaViewer _viewer;
        private readonly Subject<Unit> _playingEnded = new Subject<Unit>();
        private PlayLengthHandler _playLengthHandler;
        /// <summary>
        /// This is kept even without a viewer, so the getter returns the last value set.
        /// </summary>
        private double _volume = 1;
        private bool _isMuted;

        public MediumPlayer(ContentInputs<MediumSettings> inputs, IEnumerable<IMediaViewerFactory> factories, ILogger logger)
        {
            _logger = logger;
            _dispatcher = Application.Current.Dispatcher;
            var medium = inputs.Sett?.Item;
            // The first factory in enumeration order whose IsSupported accepts the MIME type wins;
            // a null medium skips the search.
            var factory = medium == null ? null : factories.FirstOrDefault(f => f.IsSupported(medium.MimeType));
            if (medium != null && factory == null)
            {
                _logger?.LogClientMsg(this, LogCriteria.Type.Error, $"Zadny prohlizec nepodporuje typ '{medium.MimeType}' media '{medium.Name}'.");
            }

            // Viewers are UI elements, so they are created on the UI thread.
            _dispatcher.CheckedInvoke(() =>
            {
                try
                {
                    _viewer = factory?.CreateInstance(medium, logger);
                }
                catch (Exception ex)
                {
                    _logger?.LogClientMsg(this, LogCriteria.Type.Error, ex);
                }
                // An empty Border is used when no factory matched or CreateInstance threw, so the
                // host still gets an element to show.
                Display = _viewer?.UiElement ?? new Border();
            });
        }

        public UIElement Display { get; private set; }

        public double Volume
        {
            get { return _volume; }
            set
            {
                _volume = value;
                OnViewer(viewer => viewer.Volume = value);
            }
        }

        public bool IsMuted
        {
            get { return _isMuted; }
            set
            {
                _isMuted = value;
                OnViewer(viewer =>
                {
                    if (value)
                    {
                        viewer.MuteViewer();
                    }
                    else
                    {
                        viewer.UnmuteViewer();
                    }
                });
            }
        }

        public IObservable<Unit> PlayingEndedObs => _playingEnded;

        public void Start(PlayLength length)
        {
            // The previous run's handler is stopped first, so a repeated Start restarts the length
            // count instead of running two.
            _playLengthHandler?.Stop();
            _playLengthHandler = new PlayLengthHandler(length, _logger);
            _playLengthHandler.EndedObs.Subscribe(_playingEnded.OnNext);
            var mediaEnded = new List<IObservable<Unit>>();
            if (_viewer != null)
            {
                // The viewer's MediaEnded event becomes a Unit stream; without a viewer the list
                // stays empty and only the play length can end playback.
                mediaEnded.Add(Observable.FromEventPattern(h => _viewer.MediaEnded += h, h => _viewer.MediaEnded -= h).Select(_ => Unit.Default));
            }
            _playLengthHandler.Start(mediaEnded);
            OnViewer(viewer => viewer.Play(length));
        }

        public void Stop()
        {
            _playLengthHandler?.Stop();
            OnViewer(viewer => viewer.Stop());
        }

        public void Unload()
        {
            _playLengthHandler?.Unload();
            // Dropping the handler makes a later Stop skip it.
            _playLengthHandler = null;
            OnViewer(viewer => viewer.Close());
        }

        private void OnViewer(Action<IMediaViewer> action)
        {
            if (_viewer != null)
            {
                _dispatcher.CheckedInvoke(() => action(_viewer));
            }
        }
    }
}
