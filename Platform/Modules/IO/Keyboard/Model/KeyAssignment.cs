using DraraVex.WindowsInput.Native;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Model
{
    /// <summary>
    /// Characters one key types without modifiers, with shift and with caps lock; 0 means none.
    /// </summary>
    public class KeyAssignment
    {
        public KeyAssignment(EKey unshifted, EKey shifted = 0, EKey capsLock = 0, bool stick = false)
            : this((int)unshifted, (int)shifted, (int)capsLock, stick)
        {
        }

        public KeyAssignment(EKey unshifted, EKey shifted, bool stick)
            : this((int)unshifted, (int)shifted, 0, stick)
        {
        }

        public KeyAssignment(int unshifted, int shifted, bool stick)
            : this(unshifted, shifted, 0, stick)
        {
        }

        /// <summary>
        /// Without a shifted character shift types the unshifted one. Without a caps lock
        /// character caps lock types the shifted character of a lower-case letter and the unshifted
        /// one of anything else.
        /// </summary>
        public KeyAssignment(int unshifted, int shifted = 0, int capsLock = 0, bool stick = false)
        {
            UnshiftedCodePoint = unshifted;
            ShiftedCodePoint = shifted != 0 ? shifted : unshifted;
            CapsLockCodePoint = capsLock != 0 ? capsLock : char.IsLower((char)unshifted) ? ShiftedCodePoint : unshifted;
            IsToShowBothGlyphs = stick;
        }

        public int UnshiftedCodePoint { get; }

        public int ShiftedCodePoint { get; }

        public int CapsLockCodePoint { get; }

        /// <summary>
        /// The key shows both its unshifted and its shifted character.
        /// </summary>
        public bool IsToShowBothGlyphs { get; }
    }
}
