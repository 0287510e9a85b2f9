/*
 * Keyboard layouts that the converters map to and from, each tagged with a short Description
 * label.
 */
using System.ComponentModel;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Enums
{
    /// <summary>
    /// Represents keyboard layout type.
    /// </summary>
    public enum KeyboardLayoutType
    {
        /// <summary>
        /// Listed first, so it has value zero and is the enum default.
        /// </summary>
        [Description("??")]
        Unknown,

        [Description("EN")]
        English,

        [Description("CS")]
        Czech,

        [Description("SK")]
        Slovak,

        [Description("DE")]
        GermanAustrian
    }
}
