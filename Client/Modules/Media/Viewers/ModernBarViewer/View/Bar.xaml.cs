namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.View
{
    /// <summary>
    ///     Bar.xaml
    /// </summary>
    public partial class Bar
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="Bar" /> class.
        /// </summary>
        public Bar()
        {
            // All content and bindings come from Bar.xaml.
            InitializeComponent();
        }
    }
}
