using Lorvalor.Platform.Modules.Events.Enums;

namespace Lorvalor.Platform.Modules.Events.Events
{
    /// <summary>
    /// A kiosk button was pressed.
    /// </summary>
    public class KioskButtonPressedEvent : BaseEvent
    {
        public KioskButtonPressedEvent(KioskButtonType type, string kioskId)
        {
            Type = type;
            KioskId = kioskId;
        }

        public KioskButtonType Type { get; }

        /// <summary>
        /// Kiosk browser the button is meant for; "*" for any.
        /// </summary>
        public string KioskId { get; }
    }

    /// <summary>
    /// Whether a kiosk button can be used now.
    /// </summary>
    public class KioskButtonChangedEvent : BaseEvent
    {
        public KioskButtonChangedEvent(KioskButtonType type, bool canExecute)
        {
            Type = type;
            CanExecute = canExecute;
        }

        public KioskButtonType Type { get; }

        public bool CanExecute { get; }
    }

    /// <summary>
    /// Asks the kiosk browser to send a <see cref="KioskButtonChangedEvent"/> for each of its
    /// buttons.
    /// </summary>
    public class KioskButtonSynchronizeCanExecuteEvent : BaseEvent
    {
    }

    /// <summary>
    /// Loading state of the kiosk browser's page.
    /// </summary>
    public class KioskLoadingStateChanged : BaseEvent
    {
        public KioskLoadingStateChanged(double progress, bool isIndeterminate, bool isInProgress)
        {
            Progress = progress;
            IsIndeterminate = isIndeterminate;
            IsInProgress = isInProgress;
        }

        /// <summary>
        /// Part loaded, from 0 to 1.
        /// </summary>
        public double Progress { get; }

        public bool IsIndeterminate { get; }

        public bool IsInProgress { get; }
    }
}
