/*
 * Decides whether each navigation in an embedded CefSharp browser may go on. URLs under the local
 * web server's "appstore" address load in place. The app's documentation URL loads unless it
 * arrives as a redirect. Any other URL is handed to the URL opener and cancelled in the browser.
 * Until App is set, everything outside the local address is blocked.
 */
using System;
using CefSharp;
using CefSharp.Handler;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.WebServer;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.AppStore.Windows.Controls
{
    internal class AppDetailsBrowserRequestHandler : RequestHandler
    {
        /// <summary>
        /// OnBeforeBrowse returns true to cancel and false to proceed, and these names keep that
        /// inverted meaning readable.
        /// </summary>
        private const bool CANCEL_BROWSING = true;
        private const bool CONTINUE_BROWSING = false;
        private readonly IUrlOpener urlOpener;
        private readonly IModelerWebServer modelerWebServer;

        public AppDetailsBrowserRequestHandler(IUrlOpener urlOpener, IModelerWebServer modelerWebServer)
        {
            this.urlOpener = urlOpener;
            this.modelerWebServer = modelerWebServer;
        }

        public MxApp App { get; set; }

        protected override bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
        {
            if (request.Url.StartsWith(modelerWebServer.GetUrl("appstore")))
                return CONTINUE_BROWSING;

            if (App == null || request.Url == null || App.DocumentationUrl == null)
                return CANCEL_BROWSING;

            // Compares the unescaped forms case-insensitively, so "%20" and a space count as
            // equal.
            if (Uri.Compare(
                    new Uri(request.Url), new Uri(App.DocumentationUrl),
                    UriComponents.AbsoluteUri, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) != 0)
            {
                urlOpener.OpenUrl(request.Url);

                return CANCEL_BROWSING;
            }

            // A redirect that lands on the documentation URL is blocked and not opened elsewhere.
            return isRedirect ? CANCEL_BROWSING : CONTINUE_BROWSING;
        }
    }
}
