using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Configuration.Types;

namespace Lorvalor.Platform.Common.Utils
{
    /// <summary>
    /// Tells when content has played for its <see cref="PlayLength"/>: after its time length, at
    /// its exact end time, or, for content that ends with what it plays, once every content-ended
    /// stream it was started with has signalled. Other lengths, and no length, never end by
    /// themselves.
    /// </summary>
    public class PlayLengthHandler
    {
        private readonly PlayLength _length;
        private readonly INiceLogger _logger;
        private readonly Subject<Unit> _ended = new Subject<Unit>();
        private IDisposable _endDisposable;
        private DateTime? _startTime;

        public PlayLengthHandler(PlayLength length, INiceLogger logger)
        {
            _length = length;
            _logger = logger;
        }

        /// <summary>
        /// Signals once per start that the length is over.
        /// </summary>
        public IObservable<Unit> EndedObs => _ended;

        /// <summary>
        /// How long the content has played since the start; zero when not started.
        /// </summary>
        public TimeSpan RunningTime => _startTime.HasValue ? DateTime.Now - _startTime.Value : TimeSpan.Zero;

        public void Start(List<IObservable<Unit>> contentEndedObs)
        {
            Stop();
            _startTime = DateTime.Now;
            _endDisposable = EndOf(contentEndedObs).Take(1).Subscribe(_ =>
            {
                _logger?.Debug(this, $"Delka prehravani {_length?.EndType} skoncila po {RunningTime}.");
                _ended.OnNext(Unit.Default);
            });
        }

        public void Stop()
        {
            _endDisposable?.Dispose();
            _endDisposable = null;
            _startTime = null;
        }

        public void Unload()
        {
            Stop();
            _ended.OnCompleted();
        }

        private IObservable<Unit> EndOf(List<IObservable<Unit>> contentEndedObs)
        {
            switch (_length?.EndType)
            {
                case PlayLength.ContentEndedType.TimeLength when _length.TimeLength.HasValue:
                    return Observable.Timer(_length.TimeLength.Value).Select(_ => Unit.Default);
                case PlayLength.ContentEndedType.ExactTime when _length.PreciseEndTime.HasValue:
                    return Observable.Timer(new DateTimeOffset(_length.PreciseEndTime.Value)).Select(_ => Unit.Default);
                case PlayLength.ContentEndedType.EndContent:
                case PlayLength.ContentEndedType.NaturalTimeEnd:
                    if (contentEndedObs == null || contentEndedObs.Count == 0)
                    {
                        return Observable.Never<Unit>();
                    }
                    return Observable.Zip(contentEndedObs.ConvertAll(obs => obs.Take(1))).Select(_ => Unit.Default);
                default:
                    return Observable.Never<Unit>();
            }
        }
    }
}
