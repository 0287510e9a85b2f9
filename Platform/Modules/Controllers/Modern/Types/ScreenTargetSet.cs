/*
 * A lock-guarded list of screen targets that groups content task settings by target name.
 * FromSettings finds or creates the target whose user name equals the setting's Target and appends
 * the setting to that target's Tasks. Enumeration, grouping by screen and Clone all work on copies
 * made under the lock, so callers can iterate while other threads add or remove targets.
 */
using Lorvalor.Platform.Configuration.Types.Settings;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Lorvalor.Platform.Modules.Controllers.Modern.Types
{
    internal class ScreenTargetSet : IEnumerable<ScreenTarget>, ICloneable
    {
        private readonly List<ScreenTarget> _targets = new List<ScreenTarget>();

        public ScreenTargetSet() { }

        /// <summary>
        /// Takes the given list as its own. Clone passes it a fresh copy.
        /// </summary>
        private ScreenTargetSet(List<ScreenTarget> targets)
        {
            _targets = targets;
        }

        public void FromSettings(ContentTaskSettings settings)
        {
            lock (_targets)
            {
                var targetName = settings.Target;
                var displayName = ScreenTarget.ScreenNameFromTarget(targetName);

                // Names are matched exactly, not normalized. "logo" and "display1.logo" become two
                // targets, both on display1.
                if (_targets.All(t => t.UserTargetName != targetName))
                {
                    _targets.Add(new ScreenTarget(targetName, displayName));
                }
                // First cannot fail here, because a missing target was added just above under the
                // same lock.
                var dest = _targets.First(t => t.UserTargetName == targetName);
                dest.Tasks.Add(settings);
            }
        }

        /// <summary>
        /// Enumerates a copy taken under the lock, so another thread may change the list meanwhile.
        /// </summary>
        public IEnumerator<ScreenTarget> GetEnumerator()
        {
            lock (_targets)
            {
                return _targets.ToList().GetEnumerator();
            }
        }

        public IEnumerable<IGrouping<string, ScreenTarget>> ByDisplays()
        {
            lock (_targets)
            {
                // Grouped under the lock, so the groups read the list as it was.
                return _targets.GroupBy(t => t.Screen.Name).ToList();
            }
        }

        /// <summary>
        /// The list is copied but the ScreenTarget objects are shared. Adding or removing targets
        /// in one set leaves the other unchanged, but changes to a target's Tasks show in both.
        /// </summary>
        public object Clone()
        {
            lock (_targets)
            {
                return new ScreenTargetSet(_targets?.ToList());
            }
        }

        public void Add(ScreenTarget newTarget)
        {
            lock (_targets)
            {
                _targets.Add(newTarget);
            }
        }

        public void Replace(ScreenTarget oldTarget, ScreenTarget newTarget)
        {
            lock (_targets)
            {
                // Remove takes the same lock again, which is allowed because C# locks are
                // re-entrant. newTarget is added even when oldTarget was not in the list.
                Remove(oldTarget);
                _targets.Add(newTarget);
            }
        }

        public void Remove(ScreenTarget oldTarget)
        {
            lock (_targets)
            {
                _targets.Remove(oldTarget);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
