/*
 * Converts a position and size given as percentages of a parent size into an absolute rectangle.
 * Rectangle stores the four values and exposes them as a WPF Size and Point.
 */
using System.Windows;

namespace Lorvalor.Platform.Modules.PlatformInterface.Templates
{
    /// <summary>
    /// Třída definuje translátor pozice v procentuálním vyjádření a lineárním prostoru tak, že je vždy jednoznačně  
    /// </summary>
    public static class PositionTranslator
    {
        internal static Rectangle GetAbsolutePosition(Size parentSize, double xPercent, double yPercent, double widthPercent, double heightPercent)
        {
            // For a 1920x1080 parent with x 25, y 10, width 50 and height 50, the result is (480,
            // 108, 960, 540). Nothing is clamped, so values below 0 or above 100 land outside the
            // parent.
            var x = parentSize.Width * xPercent / 100;
            var y = parentSize.Height * yPercent / 100;
            var width = parentSize.Width * widthPercent / 100;
            var height = parentSize.Height * heightPercent / 100;
            return new Rectangle(x, y, width, height);
        }

    }

    /// <summary>
    /// Implementace lokálního rectanglu. 
    /// </summary>
    internal class Rectangle
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// The WPF Size constructor throws ArgumentException for negative values, so a negative
        /// width or height percentage makes this getter throw.
        /// </summary>
        public Size Size { get { return new Size(Width, Height); } }
        public Point Position { get { return new Point(X, Y); } }

        public Rectangle(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }
}
