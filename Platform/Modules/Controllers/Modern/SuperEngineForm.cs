/*
 * Invisible, disabled, borderless, minimized form that hosts the hidden browser; the tool-window
 * extended style keeps it off the taskbar and out of Alt+Tab.
 */
namespace Lorvalor.Platform.Modules.Controllers.Modern
{
    using System.Windows.Forms;

    internal class SuperEngineForm : Form
    {
        public SuperEngineForm()
        {
            this.StartPosition = FormStartPosition.Manual;
            this.ShowInTaskbar = false;
            this.ShowIcon = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.WindowState = FormWindowState.Minimized;

            this.Enabled = false;
            this.Visible = false;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                // The base parameters are extended, not replaced, so the standard window styles
                // stay in place.
                var createParams = base.CreateParams; // Mandatory call !

                createParams.ExStyle |= 0x00000080; // WS_EX_TOOLWINDOW

                return createParams;
            }
        }
    }
}
