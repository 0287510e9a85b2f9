/*
 * Describes the Slovak layout as a subclass of the English base set. It has its own labels,
 * accented letters on the digit row, swapped Y and Z keys and three extra letter keys. VkExtra0 is
 * not overridden, so it keeps the base quote and apostrophe key.
 */
using Lorvalor.Platform.Modules.IO.Keyboard.Enums;
using DraraVex.WindowsInput.Native;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Model.KeyAssignmentSets
{
    public class SlovakKeyAsignmentSet : KeyAssignmentSet
    {
        /// <summary>
        /// The factory's cache compares this value with the requested layout, so it must stay
        /// Slovak.
        /// </summary>
        public override KeyboardLayoutType KeyboardLayout { get { return KeyboardLayoutType.Slovak; } }
        public override string ButtonClearText { get { return "Vymazať"; } }
        public override string ButtonSwitchLanguageText { get { return "SK"; } }

        /// <summary>
        /// Caps lock on this key types the semicolon, since no caps lock character is given and a
        /// semicolon is not lower case.
        /// </summary>
        public override KeyAssignment VkOem3    { get; } = new KeyAssignment(EKey.Semicolon, EKey.Ring, 0, stick: true);  // ; ˚
        /// <summary>
        /// The explicit caps lock characters stop caps lock from falling back to the shifted digit:
        /// without Ň, caps lock on ň would type 1.
        /// </summary>
        public override KeyAssignment Vk1       { get; } = new KeyAssignment(EKey.ň, EKey.K1, EKey.Ň, stick: true);  // ň 1 Ň
        public override KeyAssignment Vk2       { get; } = new KeyAssignment(EKey.ľ, EKey.K2, EKey.Ľ, stick: true);  // ľ 2 Ľ
        public override KeyAssignment Vk3       { get; } = new KeyAssignment(EKey.š, EKey.K3, EKey.Š, stick: true);  // š 3 Š
        public override KeyAssignment Vk4       { get; } = new KeyAssignment(EKey.č, EKey.K4, EKey.Č, stick: true);  // č 4 Č
        public override KeyAssignment Vk5       { get; } = new KeyAssignment(EKey.ť, EKey.K5, EKey.Ť, stick: true);  // ť 5 Ť
        public override KeyAssignment Vk6       { get; } = new KeyAssignment(EKey.ž, EKey.K6, EKey.Ž, stick: true);  // ž 6 Ž
        public override KeyAssignment Vk7       { get; } = new KeyAssignment(EKey.ý, EKey.K7, EKey.Ý, stick: true);  // ý 7 Ý
        public override KeyAssignment Vk8       { get; } = new KeyAssignment(EKey.á, EKey.K8, EKey.Á, stick: true);  // á 8 Á
        public override KeyAssignment Vk9       { get; } = new KeyAssignment(EKey.í, EKey.K9, EKey.Í, stick: true);  // í 9 Í
        public override KeyAssignment Vk0       { get; } = new KeyAssignment(EKey.é, EKey.K0, EKey.É, stick: true);  // é 0 É
        /// <summary>
        /// The Y and Z keys trade letters compared with the base set.
        /// </summary>
        public override KeyAssignment VkY       { get; } = new KeyAssignment(EKey.z, EKey.Z);  // z Z
        public override KeyAssignment VkZ       { get; } = new KeyAssignment(EKey.y, EKey.Y);  // y Y
        /// <summary>
        /// These use the overload without a caps lock argument, so caps lock falls back to the
        /// shifted capital; for example, ô gives Ô.
        /// </summary>
        public override KeyAssignment VkExtra1  { get; } = new KeyAssignment(EKey.ú, EKey.Ú, stick: false);  // ú Ú
        public override KeyAssignment VkExtra2  { get; } = new KeyAssignment(EKey.ä, EKey.Ä, stick: false);  // ä Ä
        public override KeyAssignment VkExtra3  { get; } = new KeyAssignment(EKey.ô, EKey.Ô, stick: false);  // ô Ô
    }
}
