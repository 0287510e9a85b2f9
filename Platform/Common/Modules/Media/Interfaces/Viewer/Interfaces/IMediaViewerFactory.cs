using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;

namespace Lorvalor.Platform.Modules.Media.Interfaces.Viewer.Interfaces
{
    /// <summary>
    /// Creates viewers for the MIME types it supports; exported through MEF.
    /// </summary>
    public interface IMediaViewerFactory
    {
        bool IsSupported(string mimeType);

        IMediaViewer CreateInstance(IMedium medium, ILogger logger);
    }
}
