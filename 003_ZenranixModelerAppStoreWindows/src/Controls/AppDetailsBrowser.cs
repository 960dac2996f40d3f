using CefSharp;
using CefSharp.Wpf;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebServer;

namespace Zenranix.Modeler.AppStore.Windows.Controls
{
    public static class AppDetailsBrowser
    {
        private static ChromiumWebBrowser _browser;

        public static ChromiumWebBrowser GetBrowser(IUrlOpener urlOpener, IModelerWebServer modelerWebServer)
        {
            // One browser is created per process and reused; later calls ignore their arguments,
            // so the first caller's opener and web server stay in the handler.
            if (_browser != null)
                return _browser;

            _browser = new ChromiumWebBrowser();
            // Documentation pages are shown with scripts turned off.
            _browser.BrowserSettings.Javascript = CefState.Disabled;
            _browser.RequestHandler = new AppDetailsBrowserRequestHandler(urlOpener, modelerWebServer);
            // By default, CEF will attempt to guess the encoding of the content if it isn't listed.
            // This fixes some character encoding issues.
            _browser.BrowserSettings.DefaultEncoding = "utf-8";

            return _browser;
        }
    }
}
