/*
 * Event data that carries one display name, set in the constructor and read-only afterwards.
 */
using System;

namespace Lorvalor.Platform.Modules.Controllers.Modern
{
    internal class InactivityFinishedEventArgs : System.EventArgs
    {
        public string DisplayName { get; }

        public InactivityFinishedEventArgs(string displayName)
        {
            DisplayName = displayName;
        }
    }
}
