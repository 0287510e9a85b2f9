/*
 * Bit flags for profiler modes; each member holds its own bit.
 */
using System;
namespace Lorvalor.Platform.Modules.IO.AdministrativeTools.Enum
{
    [Flags]
    internal enum ProfilerOptions
    {
        Disabled = 0x1,
        Standard = 0x2,
        Log = 0x4,
        Memory = 0x8
    }
}
