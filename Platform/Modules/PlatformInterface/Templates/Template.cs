/*
 * Builds the display tree for a template: a Border painted with the template background holds a
 * Canvas, and the Canvas holds one TemplateRegion per region setting. When the Canvas is resized,
 * each region is relocated against the new size. Most properties pass straight through to the
 * settings. UsedContent gathers content from all regions plus the optional static content.
 * Construction calls BorderCreator, so it must run on the thread that owns that singleton.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
using Lorvalor.Platform.Modules.Interfaces.Base;
using Lorvalor.Platform.Configuration.Types;
using Lorvalor.Platform.Configuration.Types.Content;
using Lorvalor.Platform.Configuration.Types.Templates;
using Lorvalor.Platform.Configuration.Interfaces;
using System.Collections.Generic;
using Size = System.Windows.Size;

#pragma warning disable 1591

namespace Lorvalor.Platform.Modules.PlatformInterface.Templates
{
    /// <summary>
    /// Statické zobrazení seznamu kompozic s danějakým uspořádáním.
    /// </summary>
    public class Template<T> : DependencyObject, IContentStructure<T>
        where T : IContentSettings
    {
        #region Public Properties

        public Border Display { get; private set; }

        public Size ContainerSize { get; private set; }

        public List<TemplateRegion<T>> Regions { get; private set; }

        public StaticContentSettings<T> StaticContent { get; private set; }

        private TemplateSettings<T> TemplateSettings { get; set; }

        public string Id
        {
            get { return TemplateSettings.Id; }
        }

        public string Name
        {
            get { return TemplateSettings.Name; }
        }

        public List<string> Tags
        {
            get { return TemplateSettings.Tags; }
        }

        public List<MediaPlan> MediaPlan
        {
            get { return TemplateSettings.MediaPlan; }
        }

        public PlayLength Length
        {
            get { return TemplateSettings.Length; }
        }

        public double Transparency
        {
            // Derived from the border's opacity rather than from the settings: an opacity of 0.8
            // reads as 0.2.
            get { return 1 - this.Display.Opacity; }
        }

        public double Volume
        {
            get { return TemplateSettings.Volume; }
        }

        #endregion

        #region Constructors and destructors
        public Template(TemplateSettings<T> templateSettings, Size containerSize, ILogger logger)
        {
            if (templateSettings == null) throw new ArgumentNullException("templateSettings");
            VerifyAccess();
            TemplateSettings = templateSettings;
            Display = null;
            ContainerSize = containerSize;
            Regions = new List<TemplateRegion<T>>();
            StaticContent = templateSettings.StaticContent;
            // With null border settings, GetBorder returns right after setting the background, so
            // this Border keeps its default margin, padding and opacity.
            Display = BorderCreator.Instance.GetBorder(null, TemplateSettings.Background, ContainerSize, TemplateSettings.Transparency, logger);
            var canvas = new Canvas();
            Display.Child = canvas;
            // OrderBy is stable, so regions with equal Z keep their settings order. Canvas
            // children added later draw above earlier ones, which puts higher Z on top.
            foreach (var item in TemplateSettings.Regions.OrderBy(k => k.Z).ToArray())
            {
                // Regions are first sized against the container size. After that, the Canvas size
                // handler drives their layout.
                var region = new TemplateRegion<T>(item, ContainerSize, logger);
                canvas.Children.Add(region.Display);
                Regions.Add(region);
            }
            // The handler is attached only after every region has been added, so it iterates the
            // complete list.
            canvas.SizeChanged += MainCanvasOnSizeChanged;
        }

        private void MainCanvasOnSizeChanged(object sender, SizeChangedEventArgs sizeChangedEventArgs)
        {
            foreach (var region in Regions)
            {
                // Uses the Canvas's new size, which can differ from ContainerSize.
                region.ChangeLocation(sizeChangedEventArgs.NewSize);
            }
        }
        #endregion
        public List<T> UsedContent
        {
            get
            {
                // Every region must have non-null RegionContent, otherwise this throws.
                var result = Regions.Select(tr => tr.RegionContent.UsedContent).SelectMany(x => x).ToList();
                // Static content is optional. When it or its Content is null, only region content
                // is returned.
                if (StaticContent?.Content != null)
                    result.AddRange(StaticContent.Content.UsedContent);
                return result;
            }
        }

        /// <summary>
        /// Both properties throw NotSupportedException on any read.
        /// </summary>
        public string MimeType { get { throw new NotSupportedException(); } }
        public Uri MediumUri { get { throw new NotSupportedException(); } }
    }
}
