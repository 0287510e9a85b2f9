using System.Windows.Controls;

namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.View
{
    /// <summary>
    /// Interaction logic for Bar.xaml
    /// </summary>
    public partial class Bar : UserControl
    {
        public Bar()
        {
            InitializeComponent();
        }
    }
}
