/*
 * Snapshots simple content settings into a content structure with read-only properties. The
 * constructor copies each property once, with lists by reference, so later reassignments on the
 * settings object are not seen, but changes inside the Tags or MediaPlan lists are. Null settings
 * leave every property at its default. ContentStructureConverter wraps simple settings in this
 * type before choosing a player or playlist.
 */
namespace Lorvalor.Platform.Modules.PlatformInterface.Content {
    #region using

    using System;
    using System.Collections.Generic;
    using Lorvalor.Platform.Configuration.Interfaces;
    using Lorvalor.Platform.Configuration.Types;
    using Lorvalor.Platform.Configuration.Types.Content;
    using Lorvalor.Platform.Configuration.Types.Schedule;
    using Lorvalor.Platform.Configuration.Types.Settings;
    using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;

    #endregion

    public class SimpleContent<T> : IContentStructure<T> where T : IContentSettings, IEquatable<T> {
        public SimpleContent(SimpleContentSettings<T> settings) {
            if(settings != null) {
                Item = settings.Item;
                Id = settings.Id;
                Name = settings.Name;
                Tags = settings.Tags;
                MediaPlan = settings.MediaPlan;
                Length = settings.Length;
                Transparency = settings.Transparency;
                Volume = settings.Volume;
                MimeType = settings.MimeType;
                MediumUri = settings.MediumUri;
                StaticContent = settings.StaticContent;
            }
        }

        /// <summary>
        /// Reading this property always throws NotSupportedException, so code that walks used
        /// content through the interface must not reach a SimpleContent.
        /// </summary>
        public List<T> UsedContent => throw new NotSupportedException();

        #region IContentStructureSettings<T> Members

        /// <summary>
        /// The content payload; the converter tests it for a MediumSettings with the local media
        /// MIME type.
        /// </summary>
        public T Item { get; private set; }

        public string Id { get; private set; }

        public string Name { get; private set; }

        public List<string> Tags { get; private set; }

        public List<MediaPlan> MediaPlan { get; private set; }

        public PlayLength Length { get; private set; }

        public double Transparency { get; private set; }

        public double Volume { get; private set; }

        public string MimeType { get; private set; }

        public Uri MediumUri { get; private set; }

        public StaticContentSettings<T> StaticContent { get; private set; }

        #endregion
    }
}
