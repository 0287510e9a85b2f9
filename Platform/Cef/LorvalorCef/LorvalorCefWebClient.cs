using Lorvalor.Platform.Common.Interfaces;
using Xilium.CefGlue.WindowsForms;

namespace Lorvalor.Platform.Cef.LorvalorCef
{
    /// <summary>
    /// Client receiving the callbacks of a <see cref="LorvalorCefWebBrowser"/>.
    /// </summary>
    public class LorvalorCefWebClient : CefWebClient
    {
        /// <param name="browser">The browser the client serves.</param>
        /// <param name="name">Name of the browser in log messages; null names it by its control.</param>
        /// <param name="logger">Logger.</param>
        public LorvalorCefWebClient(LorvalorCefWebBrowser browser, string name, INiceLogger logger)
            : base(browser)
        {
            logger?.Debug(this, "Klient prohlizece '" + (name ?? browser.Name) + "' vytvoren.");
        }
    }
}
