/*
 * Code-behind for a logo control that exposes progress-style values, a palette and a command as
 * dependency properties so its markup and callers can bind them. It re-raises the inner logo
 * button's click as its own Click event.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Attributes.Enums;
using Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.Model.Palettes;

namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.View
{
    /// <summary>
    /// Interaction logic for ActiveLogoGadget.xaml
    /// </summary>
    public partial class ActiveLogoGadget
    {
        /// <summary>
        /// With IsIndeterminate false by default, the determinate Minimum, Maximum and Value trio
        /// applies until it is set.
        /// </summary>
        public static readonly DependencyProperty IsIndeterminateProperty =
            DependencyProperty.Register("IsIndeterminate", typeof(Boolean), typeof(ActiveLogoGadget), new PropertyMetadata(false));
        /// <summary>
        /// Maximum and Minimum both default to 0, so the range is empty until at least Maximum is
        /// set.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(Double), typeof(ActiveLogoGadget), new PropertyMetadata(0D));
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(Double), typeof(ActiveLogoGadget), new PropertyMetadata(0D));
        /// <summary>
        /// Value is not coerced into the Minimum-Maximum range here, so a caller can store any
        /// double, including one outside it.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(Double), typeof(ActiveLogoGadget), new PropertyMetadata(0D));
        /// <summary>
        /// No default palette is registered, so Palette reads null until one is assigned or bound.
        /// </summary>
        public static readonly DependencyProperty PaletteProperty =
            DependencyProperty.Register("Palette", typeof(ActiveLogoPalette), typeof(ActiveLogoGadget), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(ActiveLogoGadget), new PropertyMetadata(null));


        public ICommand Command
        {
            get
            {
                return (ICommand)GetValue(CommandProperty);
            }
            set
            {
                SetValue(CommandProperty, value);
            }
        }
        public Boolean IsIndeterminate
        {
            get
            {
                return (Boolean)GetValue(IsIndeterminateProperty);
            }
            set
            {
                SetValue(IsIndeterminateProperty, value);
            }
        }
        public Double Maximum
        {
            get
            {
                return (Double)GetValue(MaximumProperty);
            }
            set
            {
                SetValue(MaximumProperty, value);
            }
        }
        public Double Minimum
        {
            get
            {
                return (Double)GetValue(MinimumProperty);
            }
            set
            {
                SetValue(MinimumProperty, value);
            }
        }
        public ActiveLogoPalette Palette
        {
            get
            {
                return (ActiveLogoPalette)GetValue(PaletteProperty);
            }
            set
            {
                SetValue(PaletteProperty, value);
            }
        }
        public Double Value
        {
            get
            {
                return (Double)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        public ActiveLogoGadget()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Protected virtual so a subclass can intercept the click. The null-conditional call makes
        /// raising it with no subscribers a no-op.
        /// </summary>
        protected virtual void OnClick(RoutedEventArgs e)
        {
            Click?.Invoke(this, e);
        }

        /// <summary>
        /// This is a plain CLR event, not a registered routed event, so despite the
        /// RoutedEventHandler signature it does not bubble or tunnel through the tree.
        /// </summary>
        public event RoutedEventHandler Click;

        /// <summary>
        /// Forwards the inner button's event args unchanged, but subscribers receive this gadget as
        /// sender, not the inner button.
        /// </summary>
        private void LorvalorLogoButton_OnClick(object sender, RoutedEventArgs e)
        {
            OnClick(e);
        }
    }
}
