/*
 * Draws a vertical line at the right edge of a 2-unit-wide border that stretches to its
 * container's height. The line is inset top and bottom by 14% of the height and uses BorderBrush,
 * with the right border thickness as pen width.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.View
{
    public class HorizontalDecorativeLine : Border
    {

        public HorizontalDecorativeLine()
        {
            BorderThickness = new Thickness(0,0,2, 0);
            Width = 2;
            VerticalAlignment = VerticalAlignment.Stretch;
        }

        protected override void OnRender(DrawingContext dc)
        {
            var penThickness = BorderThickness.Right;
            // Example: ActualHeight 50 gives an inset of 7, so the line runs from y=7 to y=43, at
            // x=1 for a width of 2 and a pen of 2.
            var verticalInset = ActualHeight / 100 * 14;
            // The pen is centred on the line, so half its thickness in from the edge.
            var topPoint = new Point(ActualWidth - penThickness / 2, verticalInset);
            var bottomPoint = new Point(topPoint.X, ActualHeight - verticalInset);
            dc.DrawLine(new Pen(BorderBrush, penThickness), topPoint, bottomPoint);
        }
    }
}
