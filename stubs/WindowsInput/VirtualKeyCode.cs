// Stand-in for the kiosk's OS keystroke injection library: the Windows virtual key codes it sends.
namespace Lorvalor.Platform.LorvalorKiosk.WindowsInput.Native
{
    /// <summary>
    /// Windows virtual key codes.
    /// </summary>
    public enum VirtualKeyCode : ushort
    {
        BACK = 0x08,
        TAB = 0x09,
        RETURN = 0x0D,
        SHIFT = 0x10,
        CONTROL = 0x11,
        DELETE = 0x2E,
        VK_A = 0x41
    }
}
