using System;
using System.Reactive;
using System.Windows;
using Lorvalor.Platform.Configuration.Types;

namespace Lorvalor.Platform.Modules.Interfaces.Base.Interfaces
{
    /// <summary>
    /// Playing content: what it shows, and how it is started, stopped and released.
    /// </summary>
    public interface IContent
    {
        /// <summary>
        /// Element that shows the content.
        /// </summary>
        UIElement Display { get; }

        double Volume { get; set; }

        bool IsMuted { get; set; }

        /// <summary>
        /// Signals that the content has ended.
        /// </summary>
        IObservable<Unit> PlayingEndedObs { get; }

        /// <summary>
        /// Starts playing; the content ends as the length says.
        /// </summary>
        void Start(PlayLength length);

        void Stop();

        void Unload();
    }
}
