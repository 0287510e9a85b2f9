namespace Lorvalor.Platform.Modules.IO.Keyboard.Enums
{
    /// <summary>
    /// Represents Keybaord Theme type.
    /// </summary>
    public enum KeyboardThemeType
    {
        /// <summary>
        /// Dark is the first member, value 0, and the default when a name cannot be converted.
        /// </summary>
        Dark,

        Light,

        OneColor,

        MonteCarlo,

        BlackNWhite
    }
}
