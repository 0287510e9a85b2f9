/*
 * Combinable collection-access flags.
 */
using System;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Properties
{
    [Flags]
    public enum CollectionAccessType
    {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        /// <summary>
        /// Value 6, which sets the ModifyExistingContent bit plus 4.
        /// </summary>
        UpdatedContent = ModifyExistingContent | 4
    }
}
