/*
 * Combinable flags for kinds of implicit use.
 */
using System;
namespace Lorvalor.Platform.Modules.IO.AdministrativeTools.Properties
{
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Evaluates to 7 (1 | 2 | 4); an enum initializer may reference members declared after it.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8,
    }
}
