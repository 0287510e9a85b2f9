/*
 * Builds the on-screen area for one template region and keeps a shared, event-fed map of which
 * regions are shown. A TemplateRegion turns its percentage position and size into absolute
 * coordinates against the template size, creates a bordered, filled Border for the region, and
 * places that Border on a Canvas with the configured Z order. Content set into the region is
 * wrapped in a ShadowBorder when any border side has thickness. TemplateRegionsVisibility records
 * visibility per region name from bus events, raises Changed after each update, and treats names
 * it has not seen as visible.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Attributes.Enums;
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Common.Utils;
using Lorvalor.Platform.Configuration.Interfaces;
using Lorvalor.Platform.Configuration.Types.Templates;
using Lorvalor.Platform.Modules.Events;
using Lorvalor.Platform.Modules.Events.Events;

namespace Lorvalor.Platform.Modules.PlatformInterface.Templates
{
    public class TemplateRegion<T>:DependencyObject where T:IContentSettings
    {
        private readonly TemplateRegionSettings<T> _settings;
        /// <summary>
        /// Absolute position and size, kept in step with the Border by the Rectangle setter.
        /// </summary>
        private Rectangle _rectangle;
        private readonly Border _regionBorder;
        /// <summary>
        /// True when any border side has nonzero thickness; false when there are no border
        /// settings.
        /// </summary>
        private readonly bool _displayBorders;
        private readonly INiceLogger _logger;
        
        public Border Display { get;}


        /// <summary>
        /// Region size when template has same size as Region (Position is zero).
        /// </summary>
        public Size Size
        {
            get { return Rectangle.Size; }
        }

        internal Rectangle Rectangle
        {
            get { return _rectangle; }
            set
            {
                // The new rectangle is applied to the Border before it is stored.
                this.VerifyAccess();
                ApplyRegionSize(value);
                _rectangle = value;
            }
        }

        /// <summary>
        /// Content of Region
        /// </summary>
        public IContentStructureSettings<T> RegionContent
        {
            get { return _settings.Content; }
        }

        /// <summary>
        /// Direct access to content. Use with care.
        /// </summary>
        public UIElement Content {
            get
            {
                UIElement ui = null;
                if (Display?.Child != null)
                {
                    ui = Display.Child;
                }
                return ui;
            }
            set
            {
                this.VerifyAccess();
                if (Display != null)
                {
                    // With borders shown, the element is wrapped in a ShadowBorder, so the Content
                    // getter then returns the wrapper rather than the element passed in.
                    Display.Child = _displayBorders ? new ShadowBorder(value) : value;
                }
            }
        }

        /// <summary>
        /// Name/Id of Region.
        /// </summary>
        public string Name{
            get { return _settings.Name; }
        }

        /// <summary>
        /// Constructor... Creates region and applies size. All other attributes remain in defaults. 
        /// </summary>
        /// <param name="settings">Settings required to make Region</param>
        /// <param name="templateSize">Absolute (non-screen) size of Template used to calculate absolute size of region</param>
        /// <param name="logger">Logger for region creation errors.</param>
        public TemplateRegion(TemplateRegionSettings<T> settings, Size templateSize, INiceLogger logger)
        {
            // The null check comes first, so a null argument throws before the thread check runs.
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }
            this.VerifyAccess();
           
            _settings = settings;
            _logger = logger; 

            if (settings.Borders != null)
            {
                _displayBorders = settings.Borders.Bottom.Thickness != 0 ||
                                  settings.Borders.Left.Thickness != 0 ||
                                  settings.Borders.Right.Thickness != 0 ||
                                  settings.Borders.Top.Thickness != 0;
            }

            var rectangle = GetAbsoluteSize(templateSize);
            // The Border from BorderCreator is the one stored and exposed as Display; its
            // background is then set to a brush built from the same settings and size.
            var region = BorderCreator.Instance.GetBorder(_settings.Borders,_settings.Background,rectangle.Size, _settings.Transparency, _logger);
            var backgroundBrush = BrushCreator.Instance.CreateBrush(_settings.Background, rectangle.Size);
            _regionBorder = region;
            _regionBorder.Background = backgroundBrush;
            ApplyRegionSize(rectangle);
            _rectangle = rectangle;
            Display = region;
        }

        private void ApplyRegionSize(Rectangle size)
        {
            try
            {
                // Left and Top take effect when the Border is a Canvas child, and ZIndex when it
                // is in any Panel; an error here is logged, not thrown.
                Canvas.SetLeft(_regionBorder, size.X);
                Canvas.SetTop(_regionBorder, size.Y);
                _regionBorder.Width = size.Width;
                _regionBorder.Height = size.Height;
                Panel.SetZIndex(_regionBorder, _settings.Z);
            }
            catch (Exception ex)
            {
                _logger?.Error(this, ex);
            }
        }

        private Rectangle GetAbsoluteSize(Size templateSize)
        {
            var rectangle =PositionTranslator.GetAbsolutePosition(templateSize, _settings.XPercent, _settings.YPercent, _settings.WidthPercent,
                _settings.HeightPercent);
            return rectangle;
        }

        public void ChangeLocation(Size templateSize)
        {
            var rectangle = GetAbsoluteSize(templateSize);
            // Goes through the Rectangle setter, so it must run on the region's own thread, and it
            // moves the Border at once.
            Rectangle = rectangle;

        }
    }

    static class TemplateRegionsVisibility
    {
        /// <summary>
        /// Maps region name to visibility; access is guarded by locking the dictionary itself.
        /// </summary>
        private static readonly Dictionary<string, bool> VISIBILITIES;
        public static event EventHandler Changed;

        static TemplateRegionsVisibility()
        {
            VISIBILITIES = new Dictionary<string, bool>();
            // The static constructor subscribes once, on first use of the class, for all modules.
            EventBus.Instance.SubscribeToEvent<TemplateRegionVisibilityEvent>(SubscribingModules.All, ChangeVisibility);
        }

        private static void ChangeVisibility(TemplateRegionVisibilityEvent templateRegionVisibilityEvent)
        {
            // The map is keyed by name, so regions that share a name share one setting.
            var regionName = templateRegionVisibilityEvent.BlockName;
            var isVisible = templateRegionVisibilityEvent.IsVisible;
            lock (VISIBILITIES)
            {
                if (!VISIBILITIES.ContainsKey(regionName))
                {
                    VISIBILITIES.Add(regionName, isVisible);
                }
                else
                {
                    VISIBILITIES[regionName] = isVisible;
                }
            }
            // Changed is raised after the lock is released, on the thread running this handler.
            OnChanged();
        }

        private static void OnChanged()
        {
            // Copying the delegate first means a handler removed between the check and the call
            // cannot cause a null call.
            var handler = Changed;
            if (handler != null) handler(null, EventArgs.Empty);
            
        }

        public static bool IsVisible<T>(TemplateRegion<T> templateRegion) where T:IContentSettings
        {
            var regionName = templateRegion.Name;
            lock (VISIBILITIES)
            {
                if (!VISIBILITIES.ContainsKey(regionName))
                {
                    // Names never set by an event count as visible.
                    return true;
                }

                return VISIBILITIES[regionName];
            }
        }
    }
    
}
