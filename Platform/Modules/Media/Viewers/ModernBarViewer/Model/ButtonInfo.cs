/*
 * Immutable description of a button: its name, an outer scale that defaults to 1, and width and
 * height limits that default to positive infinity, so without them no limit applies.
 */
using System.ComponentModel;

namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.Model
{
    [ImmutableObject(true)]
    public class ButtonInfo
    {
        public string Name { get; }

        public double OuterScale { get; }

        public double MaxWidth { get; }

        public double MaxHeight { get; }

        public ButtonInfo(string name, double outerScale = 1, double maxWidth = double.PositiveInfinity, double maxHeight = double.PositiveInfinity)
        {
            Name = name;
            OuterScale = outerScale;
            MaxHeight = maxHeight;
            MaxWidth = maxWidth;
        }
    }
}
