/*
 * Turns content structure settings into prepared content on a background task and publishes each
 * result through an observable. PrepareAsync publishes null at once when there is no content.
 * Otherwise it waits half a second unless hurried, converts the content with the supplied factory
 * and container size, applies volume and mute, and emits the result. Dispose sets a flag that
 * makes later conversions return without publishing.
 */
using System;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Attributes.Enums;
using Lorvalor.Platform.Configuration.Interfaces;
using Lorvalor.Platform.Modules.Interfaces.Base.Content;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
using Lorvalor.Platform.Modules.PlatformInterface.Content;

namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule
{
    internal class ScheduleContentPreparator<T> : IDisposable where T : IContentSettings, IEquatable<T>
    {
        #region Fields

        private readonly Size _containerSize;
        /// <summary>
        /// Set by Dispose and read only at the start of PrepareContent, so a conversion already
        /// past that check still publishes its result.
        /// </summary>
        private bool _isUnloaded;

        /// <summary>
        ///     Loger.
        /// </summary>
        private readonly ILogger _logger;

        #region Private events

        /// <summary>
        /// Synchronized, so preparations that end at the same time reach subscribers one after
        /// another.
        /// </summary>
        private readonly ISubject<PreparedContent<T>> _onPrepared = Subject.Synchronize(new Subject<PreparedContent<T>>());

        #endregion Private events

        private readonly Func<ContentInputs<T>, IContent> _prepareContentFunc;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Emits null when nothing is left to prepare, otherwise the converter's result, which may
        /// itself be null. A failed preparation emits nothing.
        /// </summary>
        public IObservable<PreparedContent<T>> OnPrepared => _onPrepared;

        #endregion Properties

        #region Constructors

        public ScheduleContentPreparator(Func<ContentInputs<T>, IContent> prepareContentFunc, Size containerSize,
            ILogger logger)
        {
            _logger = logger;
            _containerSize = containerSize;
            _prepareContentFunc = prepareContentFunc;
        }

        #endregion Constructors

        public void Dispose()
        {
            _isUnloaded = true;
        }

        [ThreadSafety(SafetyKind.MultiThreadSafe)]
        internal void PrepareAsync(IContentStructureSettings<T> content, double volume,
            bool mute, bool hurryUp = false)
        {
            if (content == null)
            {
                _logger.Debug(this, "Jiz nemam obsah k chystani.");
                // Publishing null tells subscribers there is nothing more to prepare.
                _onPrepared.OnNext(null);
                return;
            }

            Task.Factory.StartNew(() =>
            {
                try
                {
                    if (!hurryUp)
                    {
                        // Without hurryUp each preparation is delayed by 500 ms before conversion
                        // starts.
                        Thread.Sleep(500);
                    }

                    PrepareContent(content, volume, mute);
                }
                catch (Exception ex)
                {
                    // Exceptions are only logged, so subscribers get no notification for this
                    // request.
                    _logger?.Error(this, ex);
                }
            });
        }

        [ThreadSafety(SafetyKind.WriteSafe)]
        [ThreadSafety(SafetyKind.ReadSafe)]
        private void PrepareContent(IContentStructureSettings<T> content, double volume, bool mute)
        {
            if (content == null)
            {
                throw new ArgumentNullException(nameof(content));
            }

            if (_isUnloaded)
            {
                return;
            }

            // A new converter is created for each call, so concurrent preparations share no
            // converter instance.
            var converter = new ContentStructureConverter<T>(_prepareContentFunc, _logger);
            var result = converter.Convert(content, _containerSize, false);

            if (result?.Content != null)
            {
                // Volume and mute are applied before publishing, so subscribers receive content
                // with the requested audio state.
                result.Content.Volume = volume;
                result.Content.IsMuted = mute;
            }

            _onPrepared.OnNext(result);
        }
    }
}
