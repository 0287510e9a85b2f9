using Lorvalor.Platform.Common.Interfaces;
using Xilium.CefGlue.WindowsForms;

namespace Lorvalor.Platform.Cef.LorvalorCef
{
    /// <summary>
    /// Embedded browser control of the player.
    /// </summary>
    public class LorvalorCefWebBrowser : CefWebBrowser
    {
        private readonly INiceLogger _logger;

        public LorvalorCefWebBrowser(INiceLogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The browser has been released by <see cref="Free"/>.
        /// </summary>
        public bool IsFree { get; private set; }

        /// <summary>
        /// Releases the browser.
        /// </summary>
        public virtual void Free()
        {
            if (IsFree)
            {
                return;
            }
            Close(false);
        }

        /// <summary>
        /// Closes the browser and releases the control; <paramref name="force"/> skips the page's
        /// unload handlers.
        /// </summary>
        public void Close(bool force)
        {
            IsFree = true;
            _logger?.Debug(this, "Zaviram prohlizec" + (force ? " (vynucene)." : "."));
            Dispose();
        }

        protected override CefWebClient CreateWebClient()
        {
            return new LorvalorCefWebClient(this, null, _logger);
        }
    }
}
