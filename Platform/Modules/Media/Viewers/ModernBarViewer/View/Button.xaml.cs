/*
 * Code-behind for a palette-styled ButtonBase that centres its content by default. It logs every
 * click, focus, mouse and touch event, in both tunnelling and bubbling forms, at debug level
 * through the shared logger.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Attributes.Enums;
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
using Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.Model.Palettes;

namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.View
{
    /// <summary>
    /// Logique d'interaction pour Button.xaml
    /// </summary>
    public partial class Button : ButtonBase
    {

        /// <summary>
        /// No default palette is registered, so Palette is null until set or bound.
        /// </summary>
        public static readonly DependencyProperty PaletteProperty = DependencyProperty.Register("Palette",
            typeof(ButtonPalette), typeof(Button), new PropertyMetadata(null));


        public ButtonPalette Palette
        {
            get
            {
                return (ButtonPalette)GetValue(PaletteProperty);
            }
            set
            {
                SetValue(PaletteProperty, value);
            }
        }

        public Button()
        {
            // These run before InitializeComponent, so any alignment the markup sets afterwards
            // replaces these defaults.
            HorizontalContentAlignment = HorizontalAlignment.Center;
            VerticalContentAlignment = VerticalAlignment.Center;
            InitializeComponent();

            // The logger is read once here, so every handler uses the logger current when this
            // button was built, even if a later factory call replaces it. Each handler casts it to
            // INiceLogger when the event fires, so it must be non-null and implement that
            // interface, or the handler throws.
            var logger = LoggerManager.Instance.Logger;
            Click += (s, e) => ((INiceLogger)logger).Debug(this, "Click");
            GotFocus += (s, e) => ((INiceLogger)logger).Debug(this, "GotFocus");
            LostFocus += (s, e) => ((INiceLogger)logger).Debug(this, "LostFocus");
            MouseDown += (s, e) => ((INiceLogger)logger).Debug(this, "MouseDown");
            MouseUp += (s, e) => ((INiceLogger)logger).Debug(this, "MouseUp");
            // Preview (tunnelling) and plain (bubbling) variants are both hooked, so the log shows
            // the order in which each phase reaches this button.
            PreviewMouseDown += (s, e) => ((INiceLogger)logger).Debug(this, "PreviewMouseDown");
            PreviewMouseUp += (s, e) => ((INiceLogger)logger).Debug(this, "PreviewMouseUp");
            TouchDown += (s, e) => ((INiceLogger)logger).Debug(this, "TouchDown");
            TouchUp += (s, e) => ((INiceLogger)logger).Debug(this, "TouchUp");
            PreviewTouchDown += (s, e) => ((INiceLogger)logger).Debug(this, "PreviewTouchDown");
            PreviewTouchUp += (s, e) => ((INiceLogger)logger).Debug(this, "PreviewTouchUp");
        }
    }
}
