/*
 * Code-behind for the WPF window that WindowsController creates for each screen target. Its
 * constructor only loads the XAML content.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Lorvalor.Platform.Modules.Controllers.Modern.View
{

    public partial class TargetWindow
    {
        #region Constructors
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TargetWindow()
        {
            InitializeComponent();
        }
        #endregion
    }
}
