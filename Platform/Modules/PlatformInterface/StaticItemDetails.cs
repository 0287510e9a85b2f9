/*
 * Declares private state for a content item: two DateTime fields, an optional DateTime, a
 * TimeSpan, a flag and an item's structure settings.
 */
using System;
using Lorvalor.Platform.Configuration.Interfaces;

#pragma warning disable 1591

namespace Lorvalor.Platform.Modules.PlatformInterface
{
    public class StaticItemDetails<T>
        where T : IContentSettings
    {
        private DateTime? endIteration;
        private DateTime endTime;
        private bool interruptCurrentContent;
        private IContentStructureSettings<T> item;
        private TimeSpan repeatInterval;
        private DateTime startTime;
    }
}
