/*
 * Lists the kiosk browser's buttons, as carried by the press and can-execute events; values count
 * from zero in declaration order.
 */
namespace Lorvalor.Platform.Modules.Events.Enums
{
    /// <summary>
    /// Buttons of the kiosk browser.
    /// </summary>
    public enum KioskButtonType
    {
        Home,
        Back,
        Forward,
        Refresh,
        KeyUp,
        KeyDown,
        KeyLeft,
        KeyRight,
        Keyboard,
        ZoomIn,
        ZoomOut,
        Screensaver,
        Minimize,
        Logo,
        SelectLanguage
    }
}
