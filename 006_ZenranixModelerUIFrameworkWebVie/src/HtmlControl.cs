/*
 * A WPF Chromium browser control set up for embedded use. Each instance builds its own
 * CefRequestHandler from ServiceLocator services and forwards that handler's proxy-failure event.
 * The setters pass proxy credentials, user agent and redirect handler through to the request
 * handler. Popups never open inside CEF: http and https targets go to the operating system and
 * every other scheme is refused. The context menu is emptied and drags are cancelled.
 */
using System;
using System.Security;
using CefSharp;
using CefSharp.Wpf;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.UIFramework.WebView
{
    public class HtmlControl : ChromiumWebBrowser
    {
        private readonly CefRequestHandler cefRequestHandler;

        /// <summary>
        /// Raised when the request handler gives up on proxy credentials it has already tried.
        /// </summary>
        public event Action ProxyAuthenticationFailed;

        public HtmlControl()
        {
            // Both services must be registered before a control is constructed.
            var urlCensor = ServiceLocator.Resolve<IUrlCensor>();
            var certificateValidator = ServiceLocator.Resolve<ICertificateValidator>();

            cefRequestHandler = new CefRequestHandler(urlCensor, certificateValidator);
            cefRequestHandler.ProxyAuthenticationFailed += () => ProxyAuthenticationFailed?.Invoke();
            LifeSpanHandler = new CefLifeSpanHandler();
            RequestHandler = cefRequestHandler;
            MenuHandler = new CefMenuHandler();
            DragHandler = new CefDragHandler();
        }

        public IRedirectHandler RedirectHandler
        {
            // Write-only. A null value leaves redirect targets unchanged.
            set { cefRequestHandler.RedirectHandler = value; }
        }

        public void SetProxyAuthentication(string username, SecureString password)
        {
            // The username is set before the password. Each setter resets the handler's attempt
            // flag only when its value differs.
            cefRequestHandler.ProxyUsername = username;
            cefRequestHandler.ProxyPassword = password;
        }

        public void SetUserAgent(string userAgent)
        {
            cefRequestHandler.UserAgent = userAgent;
        }

        private class CefLifeSpanHandler : ILifeSpanHandler
        {
            private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

            public bool OnBeforePopup(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl,
                string targetFrameName,
                WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures,
                IWindowInfo windowInfo,
                IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser)
            {
                // No new browser is ever created, whatever the disposition.
                newBrowser = null;

                // Only absolute http or https URLs are passed on. Relative or malformed URLs, and
                // other schemes such as file, are refused and logged.
                if (!Uri.TryCreate(targetUrl, UriKind.Absolute, out var targetUri)
                    || (targetUri.Scheme != Uri.UriSchemeHttp && targetUri.Scheme != Uri.UriSchemeHttps))
                {
                    logger.Log(LogLevel.Error, "Refusing to open the URL '" + targetUrl + "' in the default browser.");
                    return true;
                }

                try
                {
                    // AbsoluteUri is the parsed, normalized form of the URL, not the raw target
                    // string.
                    System.Diagnostics.Process.Start(targetUri.AbsoluteUri);
                }
                catch (Exception e)
                {
                    // A failure to launch is logged, and the popup still stays cancelled.
                    logger.ErrorException("Unable to open the URL '" + targetUrl + "' in the default browser.", e);
                }

                // Returning true cancels the popup in CEF for every target.
                return true;
            }

            public void OnAfterCreated(IWebBrowser browserControl, IBrowser browser)
            {
            }

            public bool DoClose(IWebBrowser browserControl, IBrowser browser)
            {
                // Returning false lets the browser close normally.
                return false;
            }

            public void OnBeforeClose(IWebBrowser browserControl, IBrowser browser)
            {
            }
        }

        private class CefMenuHandler : IContextMenuHandler
        {
            public void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame,
                IContextMenuParams parameters, IMenuModel model)
            {
                // Clearing the model leaves no items, so no context menu appears.
                model.Clear();
            }

            public bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame,
                IContextMenuParams parameters,
                CefMenuCommand commandId, CefEventFlags eventFlags)
            {
                return false;
            }

            public void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame)
            {
            }

            public bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame,
                IContextMenuParams parameters, IMenuModel model,
                IRunContextMenuCallback callback)
            {
                return false;
            }
        }

        private class CefDragHandler : IDragHandler
        {
            public bool OnDragEnter(IWebBrowser chromiumWebBrowser, IBrowser browser, IDragData dragData,
                CefSharp.Enums.DragOperationsMask mask)
            {
                // Returning true cancels every drag that enters the browser, so nothing can be
                // dropped into the page.
                return true;
            }

            public void OnDraggableRegionsChanged(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame,
                System.Collections.Generic.IList<DraggableRegion> regions)
            {
            }
        }
    }
}
