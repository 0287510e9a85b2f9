/*
 * Declares a Border subclass that adds nothing to Border; its constructor is empty.
 */
using System.Windows;
using System.Windows.Controls;
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;

namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.View
{
    internal class BlankButton : Border
    {

        public BlankButton()
        {
        }
    }
}
