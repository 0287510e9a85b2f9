using System;
using System.Windows.Forms;
using Lorvalor.Platform.Modules.Controllers.Modern.Properties;
using Lorvalor.Platform.Modules.Events;
using Lorvalor.Platform.Modules.Events.Events;

namespace Lorvalor.Platform.Modules.Controllers.Modern.View
{
    public partial class DisplayMainForm : Form
    {
        public DisplayMainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Announces that the player window is ready on the event bus.
        /// </summary>
        private void DisplayMainForm_Load(object sender, System.EventArgs e)
        {
            EventBus.Instance.SendEvent("client", "DisplayMainForm", "1", new PlayerWindowReadyEvent(null));
        }

        /// <summary>
        /// Saves the normal-state bounds and the window state so the next run can restore them.
        /// </summary>
        private void DisplayMainFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (FormBorderStyle == FormBorderStyle.None)
            {
                // we are pseudo fullscreen, we shouldn't save our state.
                // unsure if its proper to disable these saves also.. it keeps the settings file like the user sees it now.
                return;
            }

            switch (WindowState)
            {
                case FormWindowState.Maximized:
                    // RestoreBounds is used when maximised or minimised because Location and Size
                    // then reflect that state, not the normal bounds.
                    Settings.Default.WindowLocation = RestoreBounds.Location;
                    Settings.Default.WindowsSize = RestoreBounds.Size;
                    Settings.Default.Maximised = true;
                    Settings.Default.Minimised = false;
                    break;
                case FormWindowState.Normal:
                    Settings.Default.WindowLocation = Location;
                    Settings.Default.WindowsSize = Size;
                    Settings.Default.Maximised = false;
                    Settings.Default.Minimised = false;
                    break;
                case FormWindowState.Minimized:
                    Settings.Default.WindowLocation = RestoreBounds.Location;
                    Settings.Default.WindowsSize = RestoreBounds.Size;
                    Settings.Default.Maximised = false;
                    Settings.Default.Minimised = true;
                    break;
            }

            Settings.Default.Save();
        }

        /// <summary>
        /// Restores saved placement on load for bordered forms only, and only when settings hold
        /// something.
        /// </summary>
        private void RestoreWindowPlacement(object sender, System.EventArgs e)
        {
            if (FormBorderStyle == FormBorderStyle.None)
            {
                // pseudo fullscreen/borderless, don't restore states.
                // we actually build this from scratch each time, so it wouldn't have a size etc set from configuration yet.
                // also this helps because our controller thinks we are none anyway, since we never change our mode there.
                return;
            }

            if (IsFirstRun())
            {
                // Leave sane defaults in place from the designer.
                return;
            }

            // Location and Size are applied after WindowState, so while maximised they become the
            // bounds used when restored.
            if (Settings.Default.Maximised)
            {
                WindowState = FormWindowState.Maximized;
                Location = Settings.Default.WindowLocation;
                Size = Settings.Default.WindowsSize;
            }
            else if (Settings.Default.Minimised)
            {
                WindowState = FormWindowState.Minimized;
                Location = Settings.Default.WindowLocation;
                Size = Settings.Default.WindowsSize;
            }
            else
            {
                Location = Settings.Default.WindowLocation;
                Size = Settings.Default.WindowsSize;
            }

            // Ensure this handler is only fired once.
            Load -= RestoreWindowPlacement;
        }

        /// <summary>
        /// True only while all placement settings still hold their defaults: zero size, zero
        /// location and neither flag set.
        /// </summary>
        private bool IsFirstRun()
        {
            return Settings.Default.WindowsSize.Height == 0 &&
                Settings.Default.WindowsSize.Width == 0 &&
                Settings.Default.WindowLocation.X == 0 &&
                Settings.Default.WindowLocation.Y == 0 &&
                !Settings.Default.Maximised &&
                !Settings.Default.Minimised;
        }
    }
}
