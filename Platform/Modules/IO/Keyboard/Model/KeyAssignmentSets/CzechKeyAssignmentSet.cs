/*
 * Describes the Czech layout as a subclass of the English base set. It overrides the labels and
 * only the keys whose characters differ. Every key not listed here keeps the base assignment,
 * including VkExtra1 and the letters other than Y and Z. KeyAssignmentSet.GetKeyAsignmentSet
 * creates instances and matches them on KeyboardLayout.
 */
using Lorvalor.Platform.Modules.IO.Keyboard.Enums;
using DraraVex.WindowsInput.Native;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Model.KeyAssignmentSets
{
    public class CzechKeyAssignmentSet : KeyAssignmentSet
    {
        /// <summary>
        /// Must stay Czech: the factory's cache compares this value with the requested layout, so
        /// any other value would make every Czech request build a new set.
        /// </summary>
        public override KeyboardLayoutType KeyboardLayout { get { return KeyboardLayoutType.Czech; } }
        public override string ButtonClearText { get { return "Vymazat"; } }
        public override string ButtonSwitchLanguageText { get { return "CS"; } }

        public override KeyAssignment VkOem3    { get; } = new KeyAssignment(EKey.Semicolon, EKey.Ring, 0, stick: true);  // ; ˚
        public override KeyAssignment Vk1       { get; } = new KeyAssignment(EKey.Plus, EKey.K1, 0, stick: true);  // + 1
        /// <summary>
        /// The caps lock character is given explicitly because the fallback would use the shifted
        /// one: ě is lower case, so without Ě caps lock on this key would type 2.
        /// </summary>
        public override KeyAssignment Vk2       { get; } = new KeyAssignment(EKey.ě, EKey.K2, EKey.Ě, stick: true);  // ě 2 Ě
        public override KeyAssignment Vk3       { get; } = new KeyAssignment(EKey.š, EKey.K3, EKey.Š, stick: true);  // š 3 Š
        public override KeyAssignment Vk4       { get; } = new KeyAssignment(EKey.č, EKey.K4, EKey.Č, stick: true);  // č 4 Č
        public override KeyAssignment Vk5       { get; } = new KeyAssignment(EKey.ř, EKey.K5, EKey.Ř, stick: true);  // ř 5 Ř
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
        public override KeyAssignment VkExtra0  { get; } = new KeyAssignment(EKey.Acute, EKey.Caron, 0, stick: true);  // ˊ ˇ
        /// <summary>
        /// This overload takes no caps lock character, so caps lock falls back to the shifted Ú,
        /// because ú is lower case.
        /// </summary>
        public override KeyAssignment VkExtra2  { get; } = new KeyAssignment(EKey.ú, EKey.Ú, stick: false);  // ú Ú
        public override KeyAssignment VkExtra3  { get; } = new KeyAssignment(EKey.ů, EKey.Ů, stick: false);  // ů Ů
    }
}
