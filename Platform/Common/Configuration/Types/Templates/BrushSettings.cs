using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Lorvalor.Platform.Configuration.Types.Templates
{
    /// <summary>
    /// Settings of a brush.
    /// </summary>
    public abstract class BrushSettings
    {
        /// <summary>
        /// 0 is opaque, 1 invisible.
        /// </summary>
        public double Transparency { get; set; }
    }

    public class SolidColorBrushSettings : BrushSettings
    {
        public ColorSettings Color { get; set; }
    }

    public class LinearGradientBrushSettings : BrushSettings
    {
        /// <summary>
        /// Colour at each offset from 0 to 1.
        /// </summary>
        public Dictionary<double, ColorSettings> GradientColorPoints { get; set; } = new Dictionary<double, ColorSettings>();

        public Point Start { get; set; }

        public Point End { get; set; } = new Point(1, 1);
    }

    public class RadialGradientBrushSettings : BrushSettings
    {
        /// <summary>
        /// Colour at each offset from 0 to 1.
        /// </summary>
        public Dictionary<double, ColorSettings> GradientColorPoints { get; set; } = new Dictionary<double, ColorSettings>();

        public Point Center { get; set; } = new Point(0.5, 0.5);
    }

    /// <summary>
    /// Brush drawn by a module; no longer supported.
    /// </summary>
    public class ModuleBrushSettings : BrushSettings
    {
    }

    /// <summary>
    /// A colour in settings.
    /// </summary>
    public class ColorSettings
    {
        public Color Color { get; set; }
    }
}
