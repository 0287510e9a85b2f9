/*
 * A UserControl whose code-behind does nothing beyond loading its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Lorvalor.Platform.Modules.IO.Keyboard.View
{
    /// <summary>
    /// Interaction logic for ExtraCharsKeyboard.xaml
    /// </summary>
    public partial class ExtraCharsKeyboard : UserControl
    {
        public ExtraCharsKeyboard()
        {
            InitializeComponent();
        }
    }
}
