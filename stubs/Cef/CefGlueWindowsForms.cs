// Stand-in for the embedded Chromium WinForms control (Xilium.CefGlue.WindowsForms): the browser
// counts as created as soon as the control's window handle exists.
using System;
using System.Windows.Forms;

namespace Xilium.CefGlue.WindowsForms
{
    /// <summary>
    /// WinForms control hosting a browser.
    /// </summary>
    public class CefWebBrowser : Control
    {
        public CefBrowser Browser { get; private set; }

        public event EventHandler BrowserCreated;

        /// <summary>
        /// Raised when the page's render process ends; the stand-in has none.
        /// </summary>
        public event EventHandler<RenderProcessTerminatedEventArgs> RenderProcessTerminated;

        protected virtual CefWebClient CreateWebClient()
        {
            return new CefWebClient(this);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            CreateWebClient();
            Browser = new CefBrowser();
            BrowserCreated?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Client that receives the browser's callbacks.
    /// </summary>
    public class CefWebClient
    {
        public CefWebClient(CefWebBrowser core)
        {
        }
    }

    public class RenderProcessTerminatedEventArgs : EventArgs
    {
    }
}
