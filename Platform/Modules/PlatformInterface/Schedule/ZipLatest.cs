/*
 * Combines several observables of one type. Each time every source has produced a value since the
 * last emission, it emits the array of latest values and starts over. A source that emits twice
 * before the others only overwrites its slot. The emission runs under a Mutex on the thread of the
 * source that completed the set. Dispose unsubscribes from the sources, and output subscribers are
 * not completed.
 */
using System;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading;

namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule
{
    public class ZipLatest<T> : IObservable<T[]>, IDisposable
    {
        private readonly IDisposable[] _disposables;
        private readonly Subject<T[]> _allRead = new Subject<T[]>();
        private readonly Mutex _mutex = new Mutex();

        public ZipLatest(params IObservable<T>[] observables)
        {
            var read = new bool[observables.Length];
            var values = new T[observables.Length];
            _disposables = observables
                .Select((obs, i) => obs.Subscribe(val =>
                {
                    _mutex.WaitOne();
                    read[i] = true;
                    values[i] = val;
                    // With two sources: A1, A2, then B1 emits [A2, B1]; a following B2 alone emits
                    // nothing.
                    if (read.All(p => p))
                    {
                        // reset
                        for (var k = 0; k < read.Length; k++)
                        {
                            read[k] = false;
                        }

                        // The same array instance is emitted every time, and later values
                        // overwrite it.
                        _allRead.OnNext(values);
                    }
                    _mutex.ReleaseMutex();
                })).ToArray();
        }

        public IDisposable Subscribe(IObserver<T[]> observer)
        {
            return _allRead.Subscribe(observer);
        }

        public void Dispose()
        {
            foreach (var disposable in _disposables)
                disposable.Dispose();
        }
    }
}
