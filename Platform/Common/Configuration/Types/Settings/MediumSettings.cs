/*
 * Holds the settings of one medium in read-only properties and gives them value equality, so two
 * instances describing the same medium compare and hash as equal. The class serves both as content
 * inside content structures and as a medium for viewers. MediaModuleSettings has no members.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Lorvalor.Platform.Configuration.Interfaces;
using Lorvalor.Platform.Modules.Media.Interfaces.Viewer.Interfaces;

namespace Lorvalor.Platform.Configuration.Types.Settings
{
    /// <summary>
    /// Settings of one medium: where it is, its MIME type, how it is shown and how long it plays.
    /// </summary>
    public class MediumSettings : IContentSettings, IMedium, IEquatable<MediumSettings>
    {
        /// <summary>
        /// Value of <see cref="Stretch"/>.
        /// </summary>
        private readonly int _stretch;

        public MediumSettings(string id, string name, string source, Uri uriPath, string description, string mimeType,
            Stretch stretch, double transparency, PlayLength length, List<string> tags, double volume, SettingsParameters parameters)
        {
            Id = id;
            Name = name;
            Source = source;
            UriPath = uriPath;
            Description = description;
            MimeType = mimeType;
            // Stretch is stored as its integer value and cast back by the Stretch property;
            // equality compares this integer.
            _stretch = (int)stretch;
            Transparency = transparency;
            Length = length;
            Tags = tags;
            Volume = volume;
            // A null parameter list is replaced by an empty one, so Parameters is never null after
            // construction.
            Parameters = parameters ?? new SettingsParameters();
        }

        public string Id { get; }

        public string Name { get; }

        /// <summary>
        /// Where the medium comes from, as it was given.
        /// </summary>
        public string Source { get; }

        public Uri UriPath { get; }

        public string Description { get; }

        public string MimeType { get; }

        public Stretch Stretch => (Stretch)_stretch;

        public double Transparency { get; }

        public PlayLength Length { get; }

        public List<string> Tags { get; }

        public double Volume { get; }

        public SettingsParameters Parameters { get; }

        public bool Equals(MediumSettings other)
        {
            // Length, Tags, Description and Parameters are not compared, so settings that differ
            // only in them are equal. Double Equals, unlike ==, treats two NaN transparencies or
            // volumes as equal.
            return other != null && Id == other.Id && Name == other.Name && Source == other.Source
                   && Equals(UriPath, other.UriPath) && MimeType == other.MimeType && _stretch == other._stretch
                   && Transparency.Equals(other.Transparency) && Volume.Equals(other.Volume);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MediumSettings);
        }

        public override int GetHashCode()
        {
            // Only Id and Source feed the hash, and Equals compares both, so equal settings always
            // hash alike; a null counts as an empty string.
            return (Id ?? string.Empty).GetHashCode() ^ (Source ?? string.Empty).GetHashCode();
        }
    }

    /// <summary>
    /// Settings of a media module.
    /// </summary>
    public class MediaModuleSettings
    {
    }
}
