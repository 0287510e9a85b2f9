using System.Collections.Generic;
using Lorvalor.Platform.Configuration.Types;
using Lorvalor.Platform.Configuration.Types.Content;

namespace Lorvalor.Platform.Configuration.Interfaces
{
    /// <summary>
    /// Settings of a content structure: a simple item, a template or a schedule of items.
    /// </summary>
    public interface IContentStructureSettings<T>
    {
        string Id { get; }

        List<MediaPlan> MediaPlan { get; }

        StaticContentSettings<T> StaticContent { get; }

        /// <summary>
        /// Every item the structure plays, its nested structures included.
        /// </summary>
        List<T> UsedContent { get; }
    }
}
