/*
 * Implements the Eto WebBrowser control on WPF using a CefSharp ChromiumWebBrowser. The
 * constructor makes sure CEF is initialized, then builds the browser with custom handlers for
 * requests, popups, drag, keyboard, context menu and page scripts. It exposes a MessageBus to the
 * page under the name "messageBus" for two-way messaging. Browser events such as load errors,
 * redirects, drag-over, proxy authentication failure and page messages are passed to the widget's
 * callback. The nested handler classes call back into this instance for settings such as
 * UserAgent, PageScript and AllowDrop.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using CefSharp;
using CefSharp.Event;
using CefSharp.Wpf;
using Eto.Wpf.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Controls.WebBrowser.Windows
{
    [PlatformHandler(typeof(WebBrowser.IWebBrowserHandler))]
    public class WebBrowserHandler : WpfControl<ChromiumWebBrowser, WebBrowser, WebBrowser.IWebBrowserCallback>, WebBrowser.IWebBrowserHandler
    {
        private const string MESSAGE_BUS_NAME = "messageBus";
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Initial size given to CreateBrowser, 800 by 600.
        /// </summary>
        private static readonly Size defaultSize = new Size(800, 600);
        private readonly IUrlCensor urlCensor;
        private readonly CefRequestHandler requestHandler;
        private readonly MessageBus messageBus;

        public WebBrowserHandler(IModelerVersionProvider modelerVersionProvider, IApplicationManager applicationManager, IOptionProvider optionProvider, IUrlCensor urlCensor, ICertificateValidator certificateValidator)
        {
            this.urlCensor = urlCensor;

            // CEF must be initialized before the ChromiumWebBrowser below is constructed.
            Zenranix.Modeler.Utility.DIContainer.ServiceLocator.Resolve<Zenranix.Modeler.UIFramework.WebView.ICefInitializer>().Initialize(modelerVersionProvider.GetVersionText());
            requestHandler = new CefRequestHandler(this, urlCensor, certificateValidator);

            // Each handler is set at construction. The request handler is also kept in a field so
            // that SetProxyAuthentication can update it later.
            Control = new ChromiumWebBrowser
            {
                AllowDrop = false,
                Background = Brushes.White,
                DragHandler = new CefDragHandler(this),
                KeyboardHandler = new CefKeyboardWrapper(),
                LifeSpanHandler = new CefLifeSpanHandler(urlCensor),
                MenuHandler = new CefContextMenuWrapper(),
                RenderProcessMessageHandler = new CefPageScriptRunner(this),
                RequestHandler = requestHandler
            };

            // Replaces the default WPF keyboard handler so that some Ctrl shortcuts keep going
            // through WPF routing (see PatchedWpfKeyboardHandler).
            Control.WpfKeyboardHandler = new PatchedWpfKeyboardHandler(Control);
            Control.PreviewDragOver += OnPreviewDragOver;
            // The message bus is bound only when the page asks for the object by name, through
            // this resolve event.
            Control.JavascriptObjectRepository.ResolveObject += OnResolveObject;
            Control.LoadError += OnLoadError;
            Control.PreviewKeyDown += OnPreviewKeyDown;

            messageBus = new MessageBus();
            messageBus.OnMessage += OnBrowserMessage;
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                // F12 opens dev tools only when AllowDevTools is true. Otherwise the key goes on
                // to the browser.
                case Key.F12 when AllowDevTools:
                    ShowDevTools();
                    e.Handled = true;
                    break;
                // Equality means Ctrl alone, so Ctrl+Shift+R is not caught here. AllowReload
                // defaults to true.
                case Key.R when AllowReload && Keyboard.Modifiers == ModifierKeys.Control:
                    Reload();
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// The WPF drag-over event is turned into Eto drag arguments and passed to the widget
        /// callback.
        /// </summary>
        private void OnPreviewDragOver(object sender, DragEventArgs e) => Callback.OnDragOver(Widget, GetDragEventArgs(e));

        private void OnLoadError(object sender, LoadErrorEventArgs e)
        {
            var censoredUrl = urlCensor.CensorParameters(e.FailedUrl);
            LoggerUtil.Error(logger, $"OnLoadError. error = '{e.ErrorText}' code = {e.ErrorCode} url = {censoredUrl}");

            // Cancel event is benign because it occurs as a result of navigation.
            const CefErrorCode CefError_Aborted = CefErrorCode.Aborted;
            if (e.ErrorCode == CefError_Aborted)
            {
                return;
            }

            Callback.OnLoadError(Widget, EventArgs.Empty);
        }

        public string Address
        {
            get => Control.Address;
            set => Control.Address = value;
        }

        public void CreateBrowser()
        {
            // The browser is created at defaultSize; WPF layout sizes it afterwards.
            Control.CreateBrowser(null, defaultSize);
        }

        public bool AllowDevTools { get; set; }

        public void ShowDevTools()
        {
            Control.ShowDevTools();
        }

        public string UserAgent { get; set; }

        public void SetIncognito()
        {
            // Each call gives a new request context with its own temporary cache path, so the
            // browser stops sharing the global cache and cookies.
            Control.RequestContext = new RequestContext(new RequestContextSettings {CachePath = PathUtil.GetTempFileName()});
        }

        public void SetProxyAuthentication(string username, SecureString password)
        {
            // The request handler resets its one-attempt flag only if the username or password
            // actually changed.
            requestHandler.ProxyUsername = username;
            requestHandler.ProxyPassword = password;
        }

        public void PostMessage(string message, object[] data)
        {
            messageBus.PostMessageToBrowser(message, data);
        }

        /// <summary>
        /// The data goes to the page as JSON (written with the options given), with the channel it belongs to.
        /// </summary>
        public void PostMessage(string message, object? data, string channelID, System.Text.Json.JsonSerializerOptions options)
        {
            // The page receives two arguments: the data as a JSON string, for example "{\"a\":1}",
            // and the channel ID.
            messageBus.PostMessageToBrowser(message, new object[] { System.Text.Json.JsonSerializer.Serialize(data, options), channelID });
        }

        public bool SuspendEnabled { get; set; }

        public string PageScript { get; set; }

        public bool AllowReload { get; set; } = true;

        public bool IsPinchZoomEnabled { get; set; }

        public void ZoomTo(double zoomFactor)
        {
            // This scales the WPF control as a layout transform, not Chromium's zoom level. A
            // factor of 1.5 enlarges both axes by half, and the layout grows with it.
            Control.LayoutTransform = new ScaleTransform(zoomFactor, zoomFactor);
        }

        public void ReportError(string errorTitle, string errorDetails)
        {
            LoggerUtil.Error(logger, $"{errorTitle}: {errorDetails}");
        }

        public void Reload(bool ignoreCache = false)
        {
            // The bus is reset before reloading, so queued messages are dropped and the new page
            // must register its handler again.
            messageBus.Reset();
            Control.Reload(ignoreCache);
            Callback.OnReload(Widget, EventArgs.Empty);
        }

        private void OnResolveObject(object sender, JavascriptBindingEventArgs e)
        {
            if (e.ObjectName == MESSAGE_BUS_NAME)
            {
                // The third argument registers the bus as an async binding, so its methods return
                // promises in JavaScript.
                e.ObjectRepository.Register(MESSAGE_BUS_NAME, messageBus, true);
            }
        }

        private void OnBrowserMessage(string message, string jsonData)
        {
            // The JSON "null" yields null data. JSON that is not an object makes AsObject throw.
            var messageEventArgs = new WebBrowserMessageEventArgs(message, System.Text.Json.Nodes.JsonNode.Parse(jsonData)?.AsObject(), null);
            Callback.OnMessage(Widget, messageEventArgs);
        }

        internal void OnProxyAuthenticationFailed() => Callback.OnProxyAuthenticationFailed(Widget, EventArgs.Empty);

        internal void OnRedirect(ref string newUrl)
        {
            var redirectEventArgs = new WebBrowserRedirectEventArgs(newUrl);
            Callback.OnRedirect(Widget, redirectEventArgs);
            // The URL is replaced only when a callback set Handled. Otherwise the redirect
            // continues as CEF gave it.
            if (redirectEventArgs.Handled)
            {
                newUrl = redirectEventArgs.RedirectUrl;
            }
        }

        /// <summary>
        /// Returning false from both methods leaves every key event to CEF's default handling.
        /// </summary>
        private class CefKeyboardWrapper : IKeyboardHandler
        {
            bool IKeyboardHandler.OnPreKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut) => false;

            bool IKeyboardHandler.OnKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey) => false;
        }

        /// <summary>
        /// Runs the page script in each main frame as soon as its JavaScript context is made.
        /// </summary>
        private class CefPageScriptRunner : IRenderProcessMessageHandler
        {
            private readonly WebBrowserHandler handler;

            public CefPageScriptRunner(WebBrowserHandler handler)
            {
                this.handler = handler;
            }

            public void OnContextCreated(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame)
            {
                if (frame.IsMain && handler.PageScript != null)
                    frame.ExecuteJavaScriptAsync(handler.PageScript);
            }
        }

        /// <summary>
        /// Clearing the model removes every entry, so no context menu appears.
        /// </summary>
        private class CefContextMenuWrapper : IContextMenuHandler
        {
            public void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
            {
                model.Clear();
            }

            public bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags) => false;

            public void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame)
            {
            }

            public bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback) => false;
        }

        private class CefLifeSpanHandler : ILifeSpanHandler
        {
            private readonly IUrlCensor urlCensor;

            public CefLifeSpanHandler(IUrlCensor urlCensor)
            {
                this.urlCensor = urlCensor;
            }

            /// <summary>
            /// Popups never open inside CEF. Returning true cancels the popup in every case, and
            /// http or https targets go to the system's default handler instead.
            /// </summary>
            public bool OnBeforePopup(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser)
            {
                newBrowser = null;
                // A relative URL, or a scheme other than http or https, such as file or mailto, is
                // logged and not opened.
                if (!Uri.TryCreate(targetUrl, UriKind.Absolute, out var targetUri)
                    || (targetUri.Scheme != Uri.UriSchemeHttp && targetUri.Scheme != Uri.UriSchemeHttps))
                {
                    LoggerUtil.Error(logger, $"Unable to open the URL '{urlCensor.CensorParameters(targetUrl)}' in the default browser: unsupported scheme.");
                    return true;
                }

                try
                {
                    System.Diagnostics.Process.Start(targetUri.AbsoluteUri);
                }
                catch (Exception e)
                {
                    // A failed launch is only logged. The popup is still cancelled.
                    LoggerUtil.ErrorException(logger, $"Unable to open the URL '{urlCensor.CensorParameters(targetUrl)}' in the default browser.", e);
                }

                return true;
            }

            public void OnAfterCreated(IWebBrowser browserControl, IBrowser browser)
            {
            }

            /// <summary>
            /// Returning false lets CEF go on with closing the browser.
            /// </summary>
            public bool DoClose(IWebBrowser browserControl, IBrowser browser) => false;

            public void OnBeforeClose(IWebBrowser browserControl, IBrowser browser)
            {
            }
        }

        private class CefDragHandler : IDragHandler
        {
            private readonly WebBrowserHandler handler;

            public CefDragHandler(WebBrowserHandler handler)
            {
                this.handler = handler;
            }

            public bool OnDragEnter(IWebBrowser chromiumWebBrowser, IBrowser browser, IDragData dragData, CefSharp.Enums.DragOperationsMask mask)
            {
                // Read on the UI thread through Invoke. Returning true cancels the drag whenever
                // AllowDrop is false.
                return Eto.Forms.Application.Instance.Invoke(() => !handler.AllowDrop);
            }

            public void OnDraggableRegionsChanged(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IList<DraggableRegion> regions)
            {
            }
        }

        private class PatchedWpfKeyboardHandler : CefSharp.Wpf.Internals.WpfKeyboardHandler
        {
            public PatchedWpfKeyboardHandler(ChromiumWebBrowser owner)
                : base(owner)
            {
            }

            public override void HandleKeyPress(KeyEventArgs e)
            {
                // The base handler runs first. Only afterward are some events marked unhandled
                // again.
                base.HandleKeyPress(e);

                // Ctrl with Tab or an arrow key is marked unhandled after the base handler runs,
                // so WPF keeps routing it to other handlers.
                if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
                {
                    if (e.Key == Key.Tab
                        || e.Key == Key.Up
                        || e.Key == Key.Down
                        || e.Key == Key.Left
                        || e.Key == Key.Right)
                    {
                        e.Handled = false;
                    }
                }
            }
        }
    }
}
