using Lorvalor.Platform.Configuration.Types;

namespace Lorvalor.Platform.Modules.Interfaces.Base.Interfaces
{
    /// <summary>
    /// A content structure built from its settings, as it is being played.
    /// </summary>
    public interface IContentStructure<T>
    {
        string Id { get; }

        string Name { get; }

        PlayLength Length { get; }

        double Volume { get; }
    }
}
