/*
 * Loading stripe control whose Fill brush is a bindable dependency property, defaulting to white.
 */
namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.View
{
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    ///     LoadingStripe.xaml
    /// </summary>
    public partial class LoadingStripe
    {
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register(
            "Fill",
            typeof(Brush),
            typeof(LoadingStripe),
            new PropertyMetadata(Brushes.White));

        public Brush Fill
        {
            get
            {
                return (Brush)GetValue(FillProperty);
            }

            set
            {
                SetValue(FillProperty, value);
            }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="LoadingStripe" /> class.
        /// </summary>
        public LoadingStripe()
        {
            InitializeComponent();
        }
    }
}
