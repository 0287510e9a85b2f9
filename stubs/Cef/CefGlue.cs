// Stand-in for the embedded Chromium runtime (Xilium.CefGlue): a browser that loads nothing and
// runs no script; its frame keeps the last URL and script it was given.
namespace Xilium.CefGlue
{
    /// <summary>
    /// The browser runtime; there is none to start.
    /// </summary>
    public static class CefRuntime
    {
        public static void Initialize()
        {
        }
    }

    /// <summary>
    /// A browser instance with its main frame.
    /// </summary>
    public class CefBrowser
    {
        private readonly CefFrame _mainFrame = new CefFrame();

        public CefFrame GetMainFrame()
        {
            return _mainFrame;
        }

        public void StopLoad()
        {
        }
    }

    /// <summary>
    /// A frame of a browser page.
    /// </summary>
    public class CefFrame
    {
        /// <summary>
        /// The last URL given to <see cref="LoadUrl"/>.
        /// </summary>
        public string Url { get; private set; }

        /// <summary>
        /// The last script given to <see cref="ExecuteJavaScript"/>.
        /// </summary>
        public string ExecutedScript { get; private set; }

        public void LoadUrl(string url)
        {
            Url = url;
        }

        public void ExecuteJavaScript(string code, string url, int line)
        {
            ExecutedScript = code;
        }
    }
}
