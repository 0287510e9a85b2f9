/*
 * Describes the German/Austrian layout: its labels, the swapped Y and Z keys, and four extra keys
 * for ß and umlauts. All other keys keep the base set's assignments.
 */
using Lorvalor.Platform.Modules.IO.Keyboard.Enums;
using DraraVex.WindowsInput.Native;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Model.KeyAssignmentSets
{
    public class GermanKeyAssignmentSet : KeyAssignmentSet
    {
        public override KeyboardLayoutType KeyboardLayout { get { return KeyboardLayoutType.GermanAustrian; } }
        public override string ButtonClearText { get { return "Löschen"; } }
        public override string ButtonSwitchLanguageText { get { return "DE"; } }

        public override KeyAssignment VkY       { get; } = new KeyAssignment(EKey.z, EKey.Z);  // z Z
        public override KeyAssignment VkZ       { get; } = new KeyAssignment(EKey.y, EKey.Y);  // y Y
        /// <summary>
        /// Caps lock on these keys falls back to the shifted capital, because each unshifted
        /// character is lower case; for ß that gives ẞ.
        /// </summary>
        public override KeyAssignment VkExtra0  { get; } = new KeyAssignment(EKey.ß, EKey.ẞ, 0, stick: false);  // ß ẞ
        public override KeyAssignment VkExtra1  { get; } = new KeyAssignment(EKey.ü, EKey.Ü, 0, stick: false);  // ü Ü
        public override KeyAssignment VkExtra2  { get; } = new KeyAssignment(EKey.ö, EKey.Ö, 0, stick: false);  // ö Ö
        public override KeyAssignment VkExtra3  { get; } = new KeyAssignment(EKey.ä, EKey.Ä, 0, stick: false);  // ä Ä
    }
}
