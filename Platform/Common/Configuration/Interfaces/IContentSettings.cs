using System;
using Lorvalor.Platform.Configuration.Types;

namespace Lorvalor.Platform.Configuration.Interfaces
{
    /// <summary>
    /// Settings of one playable item (a medium); content structures are built over these.
    /// </summary>
    public interface IContentSettings
    {
        string Id { get; }

        string Name { get; }

        PlayLength Length { get; }

        string MimeType { get; }

        Uri UriPath { get; }
    }
}
