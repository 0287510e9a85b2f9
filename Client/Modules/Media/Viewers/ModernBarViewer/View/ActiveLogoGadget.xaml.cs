/*
 * Wraps a logo button as a bar gadget that exposes progress-style values (minimum, maximum, value,
 * indeterminate), a palette and a command as dependency properties for XAML binding, and re-raises
 * the inner button's click as its own Click event with the gadget as sender.
 */
namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.View
{
    using System.Windows;
    using System.Windows.Input;
    using Model.Palettes;

    /// <summary>
    ///     ActiveLogoGadget.xaml
    /// </summary>
    public partial class ActiveLogoGadget
    {
        /// <summary>
        /// Defaults to false, so the gadget starts in the determinate state.
        /// </summary>
        public static readonly DependencyProperty IsIndeterminateProperty = DependencyProperty.Register(
            "IsIndeterminate",
            typeof(bool),
            typeof(ActiveLogoGadget),
            new PropertyMetadata(false));
        /// <summary>
        /// Minimum, Maximum and Value all default to 0.0 and have no coerce or validation callback,
        /// so a Value outside Minimum..Maximum, or a Minimum above Maximum, is stored as given.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum",
            typeof(double),
            typeof(ActiveLogoGadget),
            new PropertyMetadata(0.0));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum",
            typeof(double),
            typeof(ActiveLogoGadget),
            new PropertyMetadata(0.0));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value",
            typeof(double),
            typeof(ActiveLogoGadget),
            new PropertyMetadata(0.0));

        /// <summary>
        /// FrameworkPropertyMetadata is given no options here, so a palette change does not by
        /// itself request a new measure, arrange or render pass.
        /// </summary>
        public static readonly DependencyProperty PaletteProperty = DependencyProperty.Register(
            "Palette",
            typeof(ActiveLogoPalette),
            typeof(ActiveLogoGadget),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Only stored and exposed; no code in this class executes the command.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command",
            typeof(ICommand),
            typeof(ActiveLogoGadget),
            new PropertyMetadata(null));

        public ICommand Command
        {
            get
            {
                return (ICommand)GetValue(CommandProperty);
            }
            set
            {
                this.SetValue(CommandProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets is indeterminate.
        /// </summary>
        /// <value>
        /// Is indeterminate.
        /// </value>
        public bool IsIndeterminate
        {
            get
            {
                return (bool)GetValue(IsIndeterminateProperty);
            }
            set
            {
                this.SetValue(IsIndeterminateProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the maximum.
        /// </summary>
        /// <value>
        /// The maximum.
        /// </value>
        public double Maximum
        {
            get
            {
                return (double)GetValue(MaximumProperty);
            }
            set
            {
                this.SetValue(MaximumProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the minimum.
        /// </summary>
        /// <value>
        /// The minimum.
        /// </value>
        public double Minimum
        {
            get
            {
                return (double)GetValue(MinimumProperty);
            }
            set
            {
                this.SetValue(MinimumProperty, value);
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
                this.SetValue(PaletteProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public double Value
        {
            get
            {
                return (double)GetValue(ValueProperty);
            }
            set
            {
                this.SetValue(ValueProperty, value);
            }
        }

        /// <summary>
        /// Occurs when the logo button is clicked.
        /// </summary>
        public event RoutedEventHandler Click;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ActiveLogoGadget" /> class.
        /// </summary>
        public ActiveLogoGadget()
        {
            // Builds the visual tree from the markup; the dependency properties keep their
            // defaults until set or bound.
            InitializeComponent();
        }

        /// <summary>
        /// Virtual so a derived gadget can add behaviour around raising Click; with no subscribers
        /// the null-conditional call does nothing.
        /// </summary>
        protected virtual void OnClick(RoutedEventArgs e)
        {
            // The sender passed on is the gadget rather than the inner button, while the original
            // RoutedEventArgs are reused.
            Click?.Invoke(this, e);
        }

        /// <summary>
        /// Event handler for the inner logo button; it only forwards to OnClick so subscribers see
        /// one Click event from the gadget.
        /// </summary>
        private void LorvalorLogoButton_OnClick(object sender, RoutedEventArgs e)
        {
            OnClick(e);
        }
    }
}
