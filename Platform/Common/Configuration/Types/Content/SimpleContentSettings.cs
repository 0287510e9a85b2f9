/*
 * Wraps one item as a content structure, so a single medium can stand where a playlist or template
 * is expected. Id, name, MIME type and medium address are read from the item on each access. The
 * length is taken once at construction and can then be replaced.
 */
using System;
using System.Collections.Generic;
using Lorvalor.Platform.Configuration.Interfaces;

namespace Lorvalor.Platform.Configuration.Types.Content
{
    /// <summary>
    /// Content structure of a single item; its id, name, length and medium come from the item.
    /// </summary>
    public class SimpleContentSettings<T> : IContentStructureSettings<T>
        where T : IContentSettings
    {
        public SimpleContentSettings(T item, List<string> tags = null, List<MediaPlan> mediaPlan = null, double transparency = 0, double volume = 1)
        {
            Item = item;
            Tags = tags;
            MediaPlan = mediaPlan;
            Transparency = transparency;
            Volume = volume;
            // A null item leaves Length null. Setting Length later changes only this structure,
            // not the item.
            Length = item?.Length;
        }

        public T Item { get; }

        public string Id => Item?.Id;

        public string Name => Item?.Name;

        public List<string> Tags { get; }

        public List<MediaPlan> MediaPlan { get; }

        public PlayLength Length { get; set; }

        public double Transparency { get; }

        public double Volume { get; }

        public string MimeType => Item?.MimeType;

        public Uri MediumUri => Item?.UriPath;

        public StaticContentSettings<T> StaticContent { get; set; }

        public List<T> UsedContent => new List<T> { Item };
    }
}
