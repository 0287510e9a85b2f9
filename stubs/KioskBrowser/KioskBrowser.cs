// Stand-in for the kiosk browser module, which runs outside this product on the event bus: it
// serves only the keyboard button, which shows the on-screen keyboard.
using System;
using Lorvalor.Platform.Modules.Events;
using Lorvalor.Platform.Modules.Events.Enums;
using Lorvalor.Platform.Modules.Events.Events;

namespace Lorvalor.Platform.LorvalorKiosk
{
    /// <summary>
    /// Answers the bar's requests from the moment it is created until it is disposed.
    /// </summary>
    public class KioskBrowser : IDisposable
    {
        private readonly IDisposable _synchronizeDisp;
        private readonly IDisposable _pressedDisp;

        public KioskBrowser()
        {
            _synchronizeDisp = EventBus.Instance.SubscribeToEvent<KioskButtonSynchronizeCanExecuteEvent>(
                SubscribingModules.All,
                e => EventBus.Instance.SendEvent(new KioskButtonChangedEvent(KioskButtonType.Keyboard, true)));
            _pressedDisp = EventBus.Instance.SubscribeToEvent<KioskButtonPressedEvent>(SubscribingModules.All, OnButtonPressed);
        }

        public void Dispose()
        {
            _synchronizeDisp.Dispose();
            _pressedDisp.Dispose();
        }

        private static void OnButtonPressed(KioskButtonPressedEvent e)
        {
            if (e.Type == KioskButtonType.Keyboard)
            {
                EventBus.Instance.SendEvent(new ShowKeyboardEvent(true));
            }
        }
    }
}
