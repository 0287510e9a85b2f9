/*
 * Builds a WPF Border from border and brush settings. The background brush always comes from
 * BrushCreator. When border settings are given, the method also sets opacity, the border brush,
 * and per-side margin, padding and corner radius, treating any missing side as a zero side. The
 * class is a lazily created singleton. Because it derives from DependencyObject, whichever thread
 * first reads Instance becomes the only thread allowed to call GetBorder. Any failure inside the
 * build is logged and replaced by an empty Border.
 */
using System;
using System.Windows;
using Lorvalor.Platform.Common.Interfaces;
using Border = System.Windows.Controls.Border;

#pragma warning disable 1591

namespace Lorvalor.Platform.Modules.PlatformInterface
{
    /// <summary>
    /// Creates borders from border settings.
    /// </summary>
    public class BorderCreator : DependencyObject
    {
        #region Static

        #region Constructors and destructors

        private BorderCreator()
        {
        }

        #endregion
        #region Static properties

        /// <summary>
        /// Okamžitá instance singletonu třídy <see cref="BorderCreator"/>.
        /// </summary>
        public static BorderCreator Instance
        {
            get
            {
                lock (INSTANCE_LOCK)
                {
                    // Creation happens inside the lock, so concurrent first readers all receive
                    // the same instance.
                    return _instance ?? (_instance = new BorderCreator());
                }
            }
        }

        #endregion

        #region Static fields

        private static readonly object INSTANCE_LOCK = new object();

        private static BorderCreator _instance;

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Creates a border with the given background from border settings.
        /// </summary>
        /// <param name="settings">
        /// Border setting structure describing border parameters.
        /// </param>
        /// <param name="background">
        /// Content brush settings.
        /// </param>
        /// <param name="contentSize">
        /// Root size
        /// </param>
        /// <param name="transparency">
        /// The transparency.
        /// </param>
        /// <param name="logger">
        /// The logger.
        /// </param>
        public Border GetBorder(Configuration.Types.Templates.BorderSettings settings, Configuration.Types.Templates.BrushSettings background, Size contentSize, double transparency, INiceLogger logger)
        {
            // Throws InvalidOperationException when called from a thread other than the one that
            // created the singleton. It runs before the try block, so this exception reaches the
            // caller instead of being logged.
            VerifyAccess();
            try
            {
                var rect = new Border();
                var brush = BrushCreator.Instance.CreateBrush(background, contentSize);
                rect.Background = brush;
                // With null settings the result carries only the background. Opacity stays at its
                // default of 1, so the transparency argument has no effect on this path.
                if (settings == null) return rect;

                // Transparency is the inverse of opacity: a transparency of 0.25 gives an opacity
                // of 0.75.
                rect.Opacity = 1 - transparency;
                rect.BorderBrush = BrushCreator.Instance.CreateBrush(settings.BorderBrush, contentSize);
                // Each missing side is filled by building a new settings object from the latest
                // one, so earlier substitutions carry into later ones. The caller's object is
                // never modified because only the local variable is reassigned.
                if (settings.Left == null)
                    settings = new Configuration.Types.Templates.BorderSettings(new Configuration.Types.Templates.BorderSide(0), settings.Right, settings.Top, settings.Bottom, settings.BorderBrush);
                if (settings.Right == null)
                    settings = new Configuration.Types.Templates.BorderSettings(settings.Left, new Configuration.Types.Templates.BorderSide(0), settings.Top, settings.Bottom, settings.BorderBrush);
                if (settings.Top == null)
                    settings = new Configuration.Types.Templates.BorderSettings(settings.Left, settings.Right, new Configuration.Types.Templates.BorderSide(0), settings.Bottom, settings.BorderBrush);
                if (settings.Bottom == null)
                    settings = new Configuration.Types.Templates.BorderSettings(settings.Left, settings.Right, settings.Top, new Configuration.Types.Templates.BorderSide(0), settings.BorderBrush);

                // Thickness takes its values in left, top, right, bottom order.
                rect.Margin = new Thickness(settings.Left.Margin, settings.Top.Margin,
                                            settings.Right.Margin, settings.Bottom.Margin);
                rect.Padding = new Thickness(settings.Left.Padding, settings.Top.Padding,
                                            settings.Right.Padding, settings.Bottom.Padding);
                // The CornerRadius constructor order is topLeft, topRight, bottomRight,
                // bottomLeft. So Left sets the top-left corner, Top the top-right, Right the
                // bottom-right and Bottom the bottom-left.
                rect.CornerRadius = new CornerRadius(settings.Left.CornerRadius, settings.Top.CornerRadius,
                                                     settings.Right.CornerRadius, settings.Bottom.CornerRadius);
                return rect;
            }
            catch (Exception ex)
            {
                // Exceptions thrown while building, such as NotSupportedException from
                // BrushCreator for module brushes, are logged only when a logger is supplied. The
                // method then falls through and returns a fresh empty Border, so callers never
                // receive null.
                if (logger != null)
                    logger.Error(this, ex);
            }
            return new Border();
        }
        #endregion
    }
}
