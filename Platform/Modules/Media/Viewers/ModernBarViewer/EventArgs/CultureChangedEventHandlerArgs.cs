/*
 * Event data carrying the culture a language selector changed to; the value is set once at
 * construction.
 */
using System.Globalization;

namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.EventArgs
{
    /// <summary>
    /// The language the selector changed to.
    /// </summary>
    public class CultureChangedEventHandlerArgs : System.EventArgs
    {
        public CultureChangedEventHandlerArgs(CultureInfo cultureInfo)
        {
            // No null check is made, so a null culture is passed on as given.
            CultureInfo = cultureInfo;
        }

        public CultureInfo CultureInfo { get; }
    }
}
