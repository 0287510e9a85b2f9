/*
 * Gesture fed points in order: Update on each move, End on release.
 */
using System.Drawing;
namespace Lorvalor.Platform.Modules.IO.AdministrativeTools.Interfaces
{
    internal interface IMouseGesture
    {
        bool IsValid { get; }

        bool End(Point endPoint);
        void Update(Point point);
    }
}
