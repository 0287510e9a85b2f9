/*
 * Declares a single settable ILogical Item and nothing else.
 */
namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule {
    public interface ILogicalCompositeItem {
        ILogical Item { get; set; }
    }
}
