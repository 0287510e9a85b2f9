/*
 * Combinable flags for reading or changing a collection.
 */
using System;
namespace Lorvalor.Platform.Modules.IO.AdministrativeTools.Properties
{
    [Flags]
    public enum CollectionAccessType
    {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        /// <summary>
        /// Value 6: ModifyExistingContent's bit 2 plus bit 4.
        /// </summary>
        UpdatedContent = ModifyExistingContent | 4,
    }
}
