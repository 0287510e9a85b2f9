/*
 * CEF browser control whose Free stops loading, blanks the main frame and closes, and whose web
 * client is built with this control, no second argument and the logger.
 */
namespace Lorvalor.Platform.Modules.Controllers.Modern
{
    using Lorvalor.Platform.Cef.LorvalorCef;
    using Lorvalor.Platform.Common.Interfaces;

    using Xilium.CefGlue.WindowsForms;

    internal class SuperEngineCefWebBrowser : LorvalorCefWebBrowser
    {
        private readonly INiceLogger _logger;

        public SuperEngineCefWebBrowser(INiceLogger logger)
            : base(logger)
        {
            this._logger = logger;
        }

        public override void Free()
        {
            // A second Free on an already freed control does nothing.
            if (this.IsFree) return;

            this.Browser?.StopLoad();
            this.Browser?.GetMainFrame()?.LoadUrl("about:blank");
            this.Close(false);
        }

        protected override CefWebClient CreateWebClient()
        {
            return new LorvalorCefWebClient(this, null, this._logger);
        }
    }
}
