/*
 * A two-source form of ZipLatest with separate element types; ScheduleController uses it to pair
 * prepared content with advance requests. Each source sets its read flag and latest value, and
 * CheckIfAllRead emits the pair once both flags are set, then clears the flags. For example,
 * value1 P1, then value1 P2, then value2 x emits (P2, x). A following value2 y alone emits nothing
 * until another value1 arrives.
 */
using System;
using System.Reactive.Subjects;
using System.Threading;

namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule
{
    public class ZipLatestTuple<T1, T2> : IObservable<Tuple<T1, T2>>, IDisposable
    {

        private readonly IDisposable _disposable1;

        private readonly IDisposable _disposable2;

        private readonly Subject<Tuple<T1, T2>> _allRead = new Subject<Tuple<T1, T2>>();

        private readonly Mutex _mutex = new Mutex();

        /// <summary>
        /// Only the flags are reset after an emission; the latest values stay in _value.
        /// </summary>
        private Tuple<bool, bool> _read = new Tuple<bool, bool>(false, false);

        private Tuple<T1, T2> _value = new Tuple<T1, T2>(default(T1), default(T2));

        public ZipLatestTuple(IObservable<T1> observable1, IObservable<T2> observable2)
        {
            _disposable1 = observable1.Subscribe(value1 =>
            {
                // Subscribers run inside this block while the Mutex is held. Mutex ownership is
                // per thread, so release happens on the same thread that acquired it.
                _mutex.WaitOne();
                _read = new Tuple<bool, bool>(true, _read.Item2);
                // A fresh tuple is built on every input, so a tuple already emitted is never
                // changed afterwards.
                _value = new Tuple<T1, T2>(value1, _value.Item2);
                CheckIfAllRead();
                _mutex.ReleaseMutex();
            });

            _disposable2 = observable2.Subscribe(value2 =>
            {
                _mutex.WaitOne();
                _read = new Tuple<bool, bool>(_read.Item1, true);
                _value = new Tuple<T1, T2>(_value.Item1, value2);
                CheckIfAllRead();
                _mutex.ReleaseMutex();
            });
        }

        public IDisposable Subscribe(IObserver<Tuple<T1, T2>> observer)
        {
            return _allRead.Subscribe(observer);
        }

        public void Dispose()
        {
            _disposable1.Dispose();
            _disposable2.Dispose();
        }

        private void CheckIfAllRead()
        {
            if (!_read.Item1 || !_read.Item2)
            {
                return;
            }

            _read = new Tuple<bool, bool>(false, false);
            // Emits the current tuple instance after the flags have been cleared.
            _allRead.OnNext(_value);
        }
    }
}
