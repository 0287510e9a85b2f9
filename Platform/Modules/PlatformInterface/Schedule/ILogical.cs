namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule {
    #region using

    using Lorvalor.Platform.Configuration.Interfaces;

    #endregion

    /// <summary>
    ///   Represents a scheduling algorithm that can generate one <see cref="IVisual" /> with the use of time.
    /// </summary>
    public interface ILogical{

        /// <summary>
        ///   Creates a hierarchy element that should be injected into the visual tree.
        /// </summary>
        IVisual CreateVisualInstance(ILogical parent);
    }
}
