/*
 * Turns brush settings into WPF brushes by testing the runtime subtype in this order: solid,
 * linear gradient, radial gradient, module. In every case the settings' Transparency becomes
 * Opacity = 1 - Transparency. Null or unrecognised settings yield null. The class is a
 * lock-guarded lazy singleton, but it carries no thread-affinity check.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Lorvalor.Platform.Configuration.Types.Settings;
using Lorvalor.Platform.Configuration.Types.Templates;

namespace Lorvalor.Platform.Modules.PlatformInterface
{
    public class BrushCreator
    {
        #region Static

        #region Constructors and destructors

        private BrushCreator()
        {
        }

        #endregion
        #region Static properties

        /// <summary>
        /// Okamžitá instance singletonu třídy <see cref="BrushCreator"/>.
        /// </summary>
        public static BrushCreator Instance
        {
            get
            {
                lock (INSTANCE_LOCK)
                {
                    return _instance ?? (_instance = new BrushCreator());
                }
            }
        }

        #endregion

        #region Static fields

        private static readonly object INSTANCE_LOCK = new object();

        private static BrushCreator _instance;

        #endregion

        #endregion
        /// <summary>
        /// Creates a brush from solid, linear gradient or radial gradient brush settings.
        /// </summary>
        /// <param name="settings">
        /// The settings.
        /// </param>
        /// <param name="size">
        /// The size.
        /// </param>
        /// <returns> The <see cref="Brush"/> . </returns>
        public Brush CreateBrush(BrushSettings settings, Size size)
        {
            // Returning null lets callers such as GetBorder assign a null brush, which leaves the
            // area unpainted.
            if (settings == null) return null;
            var solid = settings as SolidColorBrushSettings;
            if (solid != null)
            {
                // A transparency of 0.3 gives an opacity of 0.7.
                return new SolidColorBrush(solid.Color.Color) { Opacity = 1 - solid.Transparency };
            }
            var gradient = settings as LinearGradientBrushSettings;
            if (gradient != null)
            {
                // Each dictionary entry becomes a gradient stop, with the key as the offset and
                // the value's Color as the colour. Start and End become StartPoint and EndPoint,
                // which WPF measures relative to the bounding box by default.
                return new LinearGradientBrush(
                    new GradientStopCollection(gradient.GradientColorPoints.Select(kv => new GradientStop(kv.Value.Color, kv.Key))),
                    gradient.Start,
                    gradient.End) { Opacity = 1 - gradient.Transparency };
            }
            var radial = settings as RadialGradientBrushSettings;
            if (radial != null)
            {
                // Only GradientOrigin is taken from the settings. Center, RadiusX and RadiusY keep
                // their WPF defaults.
                return new RadialGradientBrush
                    {
                        GradientOrigin = radial.Center,
                        GradientStops = new GradientStopCollection(radial.GradientColorPoints.Select(kv => new GradientStop(kv.Value.Color, kv.Key))),
                        Opacity = 1 - radial.Transparency
                    };
            }
            var module = settings as ModuleBrushSettings;
            if (module != null)
            {
                // GetBorder catches this exception, logs it and returns an empty Border.
                throw new NotSupportedException("Odstraneno v ramci #4388.");
            }
            return null;
        }
    }
}
