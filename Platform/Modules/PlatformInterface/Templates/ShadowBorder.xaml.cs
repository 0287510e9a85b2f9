/*
 * Places a given element inside the control defined by ShadowBorder.xaml, as the Child of its
 * element named content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Lorvalor.Platform.Modules.PlatformInterface.Templates
{
    /// <summary>
    /// Interaction logic for ShadowBorder.xaml
    /// </summary>
    public partial class ShadowBorder : UserControl
    {
        #region Constructors and destructors
        public ShadowBorder(UIElement element)
        {
            // This call creates the named content element, so it must run before the assignment
            // below.
            InitializeComponent();
            content.Child = element;
        }
        #endregion
    }
}
