/*
 * Checks the on-screen keyboard's key sets for each language and the accent composition applied to
 * pressed keys. Chars packs a key's unshifted, shifted and caps-lock code points into a
 * three-character string, so each expected value reads as normal, shift, caps. The layout test
 * also expects GetKeyAsignmentSet to return one shared instance per layout. The remaining tests
 * cover how KeyAssignment fills in missing shift and caps characters and which letters take each
 * accent.
 */
using DraraVex.WindowsInput.Native;
using Lorvalor.Platform.Modules.IO.Keyboard.Enums;
using Lorvalor.Platform.Modules.IO.Keyboard.Model;
using Lorvalor.Platform.Modules.IO.Keyboard.Model.KeyAssignmentSets;
using Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands;
using Xunit;

namespace Lorvalor.Tests.Keyboard
{
    public class KeyboardTests
    {
        private static string Chars(KeyAssignment key)
            => new string(new[] { (char)key.UnshiftedCodePoint, (char)key.ShiftedCodePoint, (char)key.CapsLockCodePoint });

        [Theory]
        [InlineData(KeyboardLayoutType.English, "EN", "Clear", "yYY zZZ", "2@2", "\"'\"", "@@@")]
        [InlineData(KeyboardLayoutType.Czech, "CS", "Vymazat", "zZZ yYY", "ě2Ě", "ˊˇˊ", "@@@")]
        [InlineData(KeyboardLayoutType.Slovak, "SK", "Vymazať", "zZZ yYY", "ľ2Ľ", "\"'\"", "úÚÚ")]
        [InlineData(KeyboardLayoutType.GermanAustrian, "DE", "Löschen", "zZZ yYY", "2@2", "ßẞẞ", "üÜÜ")]
        public void EachLanguageHasItsKeys(KeyboardLayoutType layout, string language, string clear, string yz, string two, string extra0, string extra1)
        {
            var keys = KeyAssignmentSet.GetKeyAsignmentSet(layout);

            Assert.Equal(layout, keys.KeyboardLayout);
            Assert.Equal(language, keys.ButtonSwitchLanguageText);
            Assert.Equal(clear, keys.ButtonClearText);
            // English keeps y on the Y key, while the other three layouts swap Y and Z, as their
            // "zZZ yYY" rows show.
            Assert.Equal(yz, Chars(keys.VkY) + " " + Chars(keys.VkZ));
            Assert.Equal(two, Chars(keys.Vk2));
            Assert.Equal(extra0, Chars(keys.VkExtra0));
            Assert.Equal(extra1, Chars(keys.VkExtra1));
            // A second call returns the same object, so every caller of a layout shares one set.
            Assert.Same(keys, KeyAssignmentSet.GetKeyAsignmentSet(layout));
        }

        [Fact]
        public void MissingShiftAndCapsCharactersFallBack()
        {
            // With only the unshifted key given, shift and caps repeat it, giving "@@@".
            Assert.Equal("@@@", Chars(new KeyAssignment(EKey.At)));
            // With a shifted key but no caps key, caps takes the shifted character, giving "qQQ".
            Assert.Equal("qQQ", Chars(new KeyAssignment(EKey.q, EKey.Q)));
            // Here caps gives the unshifted "1" rather than the shifted "!" as in the line above,
            // and this key is the one that shows both glyphs.
            Assert.Equal("1!1", Chars(new KeyAssignment(EKey.K1, EKey.Exclamation, 0, true)));
            // A '\0' shifted character counts as missing, so "+" fills all three slots.
            Assert.Equal("+++", Chars(new KeyAssignment('+', '\0')));
            Assert.True(new KeyAssignment(EKey.K1, EKey.Exclamation, 0, true).IsToShowBothGlyphs);
            Assert.False(new KeyAssignment(EKey.q, EKey.Q).IsToShowBothGlyphs);
        }

        [Fact]
        public void AccentsCombineWithLettersThatHaveThem()
        {
            Assert.Equal('č', KeyPressedCommand.ApplyCaronModifier('c'));
            Assert.Equal('Ž', KeyPressedCommand.ApplyCaronModifier('Z'));
            Assert.Equal('é', KeyPressedCommand.ApplyAcuteAccentModifier('e'));
            Assert.Equal('ü', KeyPressedCommand.ApplyDiaeresisModifier('u'));
            Assert.Equal('ů', KeyPressedCommand.ApplyRingAboveModifier('u'));
            Assert.Equal(new[] { 'ô', 'ø' }, KeyPressedCommand.GetSpecialChars('o'));

            // A letter without the accent yields '\0', and GetSpecialChars yields null, rather
            // than the letter itself.
            Assert.Equal('\0', KeyPressedCommand.ApplyCaronModifier('a'));
            Assert.Equal('\0', KeyPressedCommand.ApplyRingAboveModifier('e'));
            Assert.Null(KeyPressedCommand.GetSpecialChars('x'));
        }
    }
}
