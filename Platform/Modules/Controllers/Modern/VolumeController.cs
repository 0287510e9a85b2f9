/*
 * Holds a mute flag and a global volume value, with no logic of its own.
 */
namespace Lorvalor.Platform.Modules.Controllers.Modern
{
    internal class VolumeController
    {
        internal bool IsMuted { get; set; }
        internal double GlobalVolume { get; set; }
    }
}
