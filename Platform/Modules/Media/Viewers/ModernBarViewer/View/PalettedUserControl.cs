/*
 * Base user control that keeps its colours in step with a palette: derived classes register their
 * Palette property with the shared callback, which moves the PropertyChanged subscription from the
 * old palette to the new one and calls SetColors, and each later palette change calls SetColors
 * again.
 */
namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.View
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;

    public class PalettedUserControl : UserControl
    {
        protected static void PalettePropertyChangedCallback(
            DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs args)
        {
            // Owner objects that are not paletted controls are skipped.
            if (!(dependencyObject is PalettedUserControl control))
            {
                return;
            }

            // Unsubscribing from the old palette stops it from updating, and holding a reference
            // to, a control it no longer belongs to.
            if (args.OldValue is INotifyPropertyChanged oldData)
            {
                oldData.PropertyChanged -= control.Palette_PropertyChanged;
            }

            if (args.NewValue is INotifyPropertyChanged newData)
            {
                newData.PropertyChanged += control.Palette_PropertyChanged;
            }

            control.SetColors();
        }

        /// <summary>
        /// Handles the PropertyChanged event of the palette.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        protected virtual void Palette_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetColors();
        }

        protected virtual void SetColors()
        {
        }
    }
}
