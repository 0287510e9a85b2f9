using System;
using System.Windows.Input;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Interfaces
{
    /// <summary>
    /// Implemented by keys that keep firing while held.
    /// </summary>
    internal interface IRepeatOnLongPress
    {
        /// <summary>
        /// Repeat interval for repeating key. Should be larger than <see cref="Constants.DefaultRepeatIntervalMilliseconds" />.
        /// </summary>
        /// <value>The repeat invertal.</value>
        TimeSpan RepeatInteval { get; }

        /// <summary>
        /// Command run on each press and on each repeat while the key is held.
        /// </summary>
        ICommand PressedCommand { get; }
    }
}
