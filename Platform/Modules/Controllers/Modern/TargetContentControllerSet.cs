/*
 * Registry that maps screen targets to their playback controllers, locking the dictionary on every
 * access so callers on different threads can share it. Create builds the controller before adding
 * it, and that constructor already creates the target's window. A target that is already
 * registered makes Dictionary.Add throw ArgumentException. Lookup returns null for unknown
 * targets, and Remove ignores them.
 */
namespace Lorvalor.Platform.Modules.Controllers.Modern
{
    using System.Collections.Generic;
    using System.Linq;

    using Lorvalor.Platform.Modules.Controllers.Modern.Types;
    using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;

    internal class TargetContentControllerSet
    {
        private readonly Dictionary<ScreenTarget, TargetPlaybackController> _set =
            new Dictionary<ScreenTarget, TargetPlaybackController>();

        public TargetPlaybackController Lookup(ScreenTarget target)
        {
            lock (this._set)
            {
                return this._set.ContainsKey(target) ? this._set[target] : null;
            }
        }

        public void Create(ScreenTarget target, WindowsController windowsController, VolumeController volumeController, ILogger logger)
        {
            lock (this._set)
            {
                this._set.Add(target, new TargetPlaybackController(target, windowsController, volumeController, logger));
            }
        }

        public void Remove(ScreenTarget target)
        {
            lock (this._set)
            {
                this._set.Remove(target);
            }
        }

        /// <summary>
        /// Returns a snapshot array, so callers can loop over it outside the lock while other
        /// threads keep changing the set.
        /// </summary>
        public TargetPlaybackController[] ToList()
        {
            lock (this._set)
            {
                return this._set.Select(kvp => kvp.Value).ToArray();
            }
        }
    }
}
