using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;

namespace Lorvalor.Platform.Modules.Interfaces.Base.Content
{
    /// <summary>
    /// Content structure ready to play: what it is, and the content that plays it.
    /// </summary>
    public class PreparedContent<T>
    {
        public PreparedContent(IContentStructure<T> contentDetails, IContent content, IContent staticContent = null)
        {
            ContentDetails = contentDetails;
            Content = content;
            StaticContent = staticContent;
        }

        public IContentStructure<T> ContentDetails { get; }

        public IContent Content { get; }

        /// <summary>
        /// Static content shown along with this content, if any.
        /// </summary>
        public IContent StaticContent { get; }
    }
}
