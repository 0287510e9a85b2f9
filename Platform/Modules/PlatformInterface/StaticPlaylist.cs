/*
 * Declares an empty generic class whose type argument must implement IContentSettings.
 */
using System.Windows;
using Lorvalor.Platform.Configuration.Interfaces;

#pragma warning disable 1591

namespace Lorvalor.Platform.Modules.PlatformInterface
{
    public class StaticPlaylist<T>
        where T : IContentSettings
    {
    }
}
