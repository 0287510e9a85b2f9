using System.Collections.Generic;
using System.Linq;
using Lorvalor.Platform.Configuration.Interfaces;
using Lorvalor.Platform.Configuration.Types.Content;

namespace Lorvalor.Platform.Configuration.Types.Templates
{
    /// <summary>
    /// A template: regions placed over a background, each playing its own content.
    /// </summary>
    public class TemplateSettings<T> : IContentStructureSettings<T>
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public List<string> Tags { get; set; }

        public List<MediaPlan> MediaPlan { get; set; }

        public PlayLength Length { get; set; }

        public double Transparency { get; set; }

        public double Volume { get; set; } = 1;

        public BrushSettings Background { get; set; }

        public List<TemplateRegionSettings<T>> Regions { get; set; } = new List<TemplateRegionSettings<T>>();

        public StaticContentSettings<T> StaticContent { get; set; }

        public List<T> UsedContent => Regions.Where(r => r.Content != null).SelectMany(r => r.Content.UsedContent).ToList();
    }

    /// <summary>
    /// A template region, placed in percent of the template size.
    /// </summary>
    public class TemplateRegionSettings<T>
    {
        public string Name { get; set; }

        public IContentStructureSettings<T> Content { get; set; }

        public BorderSettings Borders { get; set; }

        public BrushSettings Background { get; set; }

        public double Transparency { get; set; }

        /// <summary>
        /// Stacking order; a higher region is drawn over a lower one.
        /// </summary>
        public int Z { get; set; }

        public double XPercent { get; set; }

        public double YPercent { get; set; }

        public double WidthPercent { get; set; } = 100;

        public double HeightPercent { get; set; } = 100;
    }

    /// <summary>
    /// The four sides of a border and its brush.
    /// </summary>
    public class BorderSettings
    {
        public BorderSettings(BorderSide left, BorderSide right, BorderSide top, BorderSide bottom, BrushSettings borderBrush)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
            BorderBrush = borderBrush;
        }

        public BorderSide Left { get; }

        public BorderSide Right { get; }

        public BorderSide Top { get; }

        public BorderSide Bottom { get; }

        public BrushSettings BorderBrush { get; }
    }

    /// <summary>
    /// One side of a border.
    /// </summary>
    public class BorderSide
    {
        public BorderSide(double thickness, double margin = 0, double padding = 0, double cornerRadius = 0)
        {
            Thickness = thickness;
            Margin = margin;
            Padding = padding;
            CornerRadius = cornerRadius;
        }

        public double Thickness { get; }

        public double Margin { get; }

        public double Padding { get; }

        public double CornerRadius { get; }
    }
}
