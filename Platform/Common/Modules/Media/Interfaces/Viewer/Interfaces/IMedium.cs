using Lorvalor.Platform.Configuration.Types.Settings;

namespace Lorvalor.Platform.Modules.Media.Interfaces.Viewer.Interfaces
{
    /// <summary>
    /// A medium a viewer plays: its MIME type and its settings parameters.
    /// </summary>
    public interface IMedium
    {
        string MimeType { get; }

        SettingsParameters Parameters { get; }
    }
}
