/*
 * Declares a handler delegate and an event args type that passes every constructor value unchanged
 * to the Windows Forms MouseEventArgs base.
 */
using System;
using System.Windows.Forms;
namespace Lorvalor.Platform.Modules.IO.AdministrativeTools.EventArgs
{
    public delegate void MouseExtraEventHandler(object sender, MouseExtraEventArgs e);

    /// <summary>
    /// Mouse event arguments carried by <see cref="MouseExtraEventHandler"/>.
    /// </summary>
    public class MouseExtraEventArgs : MouseEventArgs
    {
        /// <summary>
        /// Adds no state of its own; delta is the signed wheel rotation.
        /// </summary>
        public MouseExtraEventArgs(MouseButtons button, int clicks, int x, int y, int delta)
            : base(button, clicks, x, y, delta)
        {
        }
    }
}
