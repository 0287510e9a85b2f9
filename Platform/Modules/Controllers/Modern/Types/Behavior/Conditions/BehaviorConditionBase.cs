using System;
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Modules.Controllers.Modern.Types.Behavior.Actions;

namespace Lorvalor.Platform.Modules.Controllers.Modern.Types.Behavior.Conditions
{
    /// <summary>
    /// A condition with an action. An (event-based) trigger.
    ///
    /// The condition need not be met, the event need not ever happen, things are started when the service starts.
    ///
    /// E.g. this could be a condition of 'Inactivity 30 minutes'
    /// </summary>
    internal abstract class BehaviorConditionBase : IStartStop
    {
        #region Protected Data Members
       
        protected readonly INiceLogger _logger;

        #endregion

        #region Properties

        public string DisplayName { get; }
        public BehaviorActionBase Action { get; }

        #endregion Properties

        #region Constructors

        protected BehaviorConditionBase(string displayName, BehaviorActionBase action, INiceLogger logger)
        {
            _logger = logger;
            DisplayName = displayName;
            Action = action;
        }

        #endregion Constructors

        #region Methods

        public abstract bool Start();
        public abstract void Stop();

        #endregion

        public override string ToString()
        {
            return DisplayName + ": " + GetType().Name + " -> " + Action?.GetType().Name;
        }

        /// <summary>
        /// Returns false instead of throwing, after logging the exception.
        /// </summary>
        protected virtual bool TryInvokeAction()
        {
            try
            {
                InvokeAction();
                return true;
            }
            catch (Exception ex)
            {
                _logger?.Error(this, ex);
                return false;
            }
        }

        protected virtual void InvokeAction()
        {
            _logger?.Debug(this, "Invoking action");
            Action?.Invoke();
        }
    }
}
