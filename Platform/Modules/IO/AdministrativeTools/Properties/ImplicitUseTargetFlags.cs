/*
 * Combinable target flags for implicit use.
 */
using System;
namespace Lorvalor.Platform.Modules.IO.AdministrativeTools.Properties
{
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,
        Members = 2,
        /// <summary>
        /// Value 3, so Default (1) is included.
        /// </summary>
        WithMembers = Itself | Members,
    }
}
