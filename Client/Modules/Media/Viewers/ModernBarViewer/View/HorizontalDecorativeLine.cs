namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.View
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// Class HorizontalDecorativeLine.
    /// </summary>
    public class HorizontalDecorativeLine : Border
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HorizontalDecorativeLine"/> class.
        /// </summary>
        public HorizontalDecorativeLine()
        {
            // Only the right edge carries thickness, and OnRender uses it as the pen width.
            BorderThickness = new Thickness(0, 0, 2, 0);
            Width = 2;
            VerticalAlignment = VerticalAlignment.Stretch;
        }

        /// <inheritdoc />
        /// <summary>
        /// When overridden in a derived class, participates in rendering operations that are directed by the layout system.The rendering instructions for this element are not used directly when this method is invoked, and are instead preserved for later asynchronous use by layout and drawing.
        /// </summary>
        /// <param name="dc">The drawing instructions for a specific element. This context is provided to the layout system.</param>
        protected override void OnRender(DrawingContext dc)
        {
            // base.OnRender is not called, so the Border's own border and background are not
            // drawn; only this line is.
            var penThickness = BorderThickness.Right;
            // Insets both ends by 14% of the height. For example, a height of 50 gives 7, so the
            // line runs from y=7 to y=43.
            var verticalInset = ActualHeight / 100 * 14;
            var topPoint = new Point(ActualWidth - penThickness, verticalInset);
            var bottomPoint = new Point(topPoint.X, ActualHeight - verticalInset);

            dc.DrawLine(new Pen(BorderBrush, penThickness), topPoint, bottomPoint);
        }
    }
}
