using Lorvalor.Platform.Configuration.Interfaces;

namespace Lorvalor.Platform.Configuration.Types.Content
{
    /// <summary>
    /// Content that stays shown along with the content structure that holds it.
    /// </summary>
    public class StaticContentSettings<T>
    {
        public IContentStructureSettings<T> Content { get; set; }
    }
}
