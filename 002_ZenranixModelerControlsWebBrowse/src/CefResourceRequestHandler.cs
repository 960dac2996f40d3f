/*
 * Handles each resource request. It sets the User-Agent header when the owner has one, lets the
 * owner rewrite redirects, and logs failed loads with censored URLs.
 */
using CefSharp;
using CefSharp.Handler;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Controls.WebBrowser.Windows
{
    class CefResourceRequestHandler : ResourceRequestHandler
    {
        private readonly WebBrowserHandler handler;
        private readonly IUrlCensor urlCensor;
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        public CefResourceRequestHandler(WebBrowserHandler handler, IUrlCensor urlCensor)
        {
            this.handler = handler;
            this.urlCensor = urlCensor;
        }

        protected override CefReturnValue OnBeforeResourceLoad(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback)
        {
            // With no UserAgent set, the request keeps CEF's default header. The final true
            // replaces any existing value.
            if (handler.UserAgent != null)
            {
                request.SetHeaderByName("User-Agent", handler.UserAgent, true);
            }

            return CefReturnValue.Continue;
        }

        protected override void OnResourceRedirect(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl)
        {
            var censoredUrl = urlCensor.CensorParameters(newUrl);
            logger.Log(LogLevel.Debug, $"OnResourceRedirect. newUrl = {censoredUrl}");
            // newUrl is passed by ref, so a handler on the owner can change where the redirect
            // goes.
            handler.OnRedirect(ref newUrl);
        }

        protected override void OnResourceLoadComplete(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status, long receivedContentLength)
        {
            // Only failed loads are logged, which keeps successful traffic out of the log.
            if (status != UrlRequestStatus.Success)
            {
                var censoredUrl = urlCensor.CensorParameters(request.Url);
                logger.Log(LogLevel.Debug, $"OnResourceLoadComplete. status = {status} url = {censoredUrl}");
            }
        }
    }
}
