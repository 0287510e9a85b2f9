/*
 * Keeps a list of condition objects built from behavior settings and starts or stops them
 * together. Assigning Configuration on the owning dispatcher thread stops every current condition,
 * rebuilds the list from the new settings, and starts the new ones only when the controller is
 * already running. Start and Stop switch that same list on and off. The list is shared state,
 * guarded by locking on the list itself. A static helper adds default display-plugged Play rules
 * to the settings before they reach this class.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Attributes.Enums;
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Configuration.Types.Behavior;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.Modules.Controllers.Modern.Types;
using Lorvalor.Platform.Modules.Controllers.Modern.Types.Behavior.Conditions;

namespace Lorvalor.Platform.Modules.Controllers.Modern
{
    /// <summary>
    /// Controlls condition based events.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentlySynchronizedField")]
    internal class BehaviorController : System.Windows.Threading.DispatcherObject, IStartStop
    {
        #region Fields

        /// <summary>
        /// Guarded by a lock on itself, and holds only the conditions that FromSettings managed to
        /// build.
        /// </summary>
        private readonly List<BehaviorConditionBase> _conditions = new List<BehaviorConditionBase>();
        private List<BehaviorSettings> _configuration;
        private readonly INiceLogger _logger;
        #endregion Fields

        #region Constructors

        public BehaviorController([CanBeNull] INiceLogger logger)
        {
            _logger = logger;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Set before StartBehavior runs, so a Configuration change made while running starts its
        /// new conditions at once.
        /// </summary>
        public bool IsRunning
        {
            get; set;
        }

        /// <summary>
        /// Behavior description.
        /// </summary>
        public List<BehaviorSettings> Configuration
        {
            get
            {
                return _configuration;
            }
            set
            {
                VerifyAccess();
                // List does not override Equals, so this only skips assigning the very same list
                // instance; a new list with equal entries still rebuilds every condition.
                if (Equals(value, _configuration)) return;
                var oldConfiguration = _configuration;
                _configuration = value;
                // Both lists are copied to arrays before SetBehavior; a null new value is stored,
                // but the old conditions stay as they are because SetBehavior returns at once.
                SetBehavior(_configuration?.ToArray(), oldConfiguration?.ToArray());
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// For each display in availableTargets that has no DisplayPlugged rule, adds a rule that
        /// plays on that display's primary target, or on its first target if none is primary. For
        /// example, displays a and b with a DisplayPlugged rule only for a gives one new rule, for
        /// b. The list is changed in place.
        /// </summary>
        public static void FixBehaviorList(List<BehaviorSettings> settingsBehaviorList, ScreenTargetSet availableTargets)
        {
            var availableDisplays = availableTargets.ByDisplays().Select(g => g.Key);
            foreach (var displayName in availableDisplays)
            {
                // The rule's display name is lowercased before it is compared with the group key,
                // and rules with any other condition type on the display do not count.
                if (!settingsBehaviorList.Any(b => b.Action.Display.ToLowerInvariant() == displayName && b.Condition.Type == ConditionType.DisplayPlugged))
                {
                    var presentTargets = availableTargets.Where(t => t.Screen.Name == displayName).ToArray();
                    var target = presentTargets.FirstOrDefault(t => t.IsPrimary) ?? presentTargets.FirstOrDefault();

                    if (target != null)
                    {
                        var targetName = ScreenTarget.GetUserArgumentName(target.SystemTargetName);
                        settingsBehaviorList.Add(new BehaviorSettings(
                            new BehaviorCondition(ConditionType.DisplayPlugged, string.Empty),
                            new BehaviorAction(ActionType.Play, targetName, displayName)));
                    }
                }
            }
        }

        /// <summary>
        /// Starts execution of this instance.
        /// </summary>
        /// <returns>If the operation succeded.</returns>
        [ThreadSafety(SafetyKind.MainThreadOnly)]
        public bool Start()
        {
            VerifyAccess();

            // Starting twice throws, while Stop may be called in any state.
            if (IsRunning)
            {
                throw new NotSupportedException("Already running.");
            }

            IsRunning = true;

            StartBehavior();

            return true;
        }
        
        /// <summary>
        /// Stops execution of this instance and waits untill done.
        /// </summary>
        [ThreadSafety(SafetyKind.MainThreadOnly)]
        public void Stop()
        {
            VerifyAccess();

            IsRunning = false;

            StopBehavior();
        }

        [ThreadSafety(SafetyKind.Synchronized)]
        private void SetBehavior(BehaviorSettings[] newBehavior, BehaviorSettings[] oldBehavior)
        {
            if (newBehavior == null)
            {
                return;
            }

            // The list is copied under the lock and the old conditions are stopped outside it, so
            // their Stop calls do not run while the lock is held.
            BehaviorConditionBase[] oldConditions;
            lock (_conditions)
            {
                oldConditions = _conditions.ToArray();
            }

            foreach (BehaviorConditionBase con in oldConditions)
            {
                con.Stop();
            }

            lock (_conditions)
            {
                _conditions.Clear();
            
                foreach (var b in newBehavior)
                {
                    // An entry that FromSettings cannot turn into a condition is logged and left
                    // out, and the remaining entries are still added.
                    try
                    {
                        _conditions.Add(BehaviorConditionHelper.FromSettings(b, this._logger));
                    }
                    catch (Exception e)
                    {
                        _logger?.Error(this, e);
                    }
                }

                if (IsRunning)
                {
                    foreach (BehaviorConditionBase con in _conditions)
                    {
                        con.Start();
                    }
                }
            }
        }

        private void StartBehavior()
        {
            lock (_conditions)
            {
                foreach (BehaviorConditionBase con in _conditions)
                {
                    con.Start();
                }
            }
        }

        private void StopBehavior()
        {
            lock (_conditions)
            {
                foreach (BehaviorConditionBase con in _conditions)
                {
                    con.Stop();
                }
            }
        }

        #endregion Methods

    }
}
