/*
 * Hosts a CefSharp WebView inside a WinForms user control and exposes it through IHtmlView.
 * Navigation requests (back, forward, reload, load) are moved onto the control's thread. There
 * they either run at once or wait in a queue until the WebView reports IsBrowserInitialized, and
 * then run in call order. WebView property changes become the parameterless events below, raised
 * on the control's thread. Nested handler classes send key presses, popups and download requests
 * back out of the browser.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Core.Gui
{
    internal partial class HtmlView : UserControl, IHtmlView
    {
        /// <summary>
        /// Holds commands issued before the browser is ready, in call order. It is read and written
        /// only inside Invoke callbacks, so only on the control's thread.
        /// </summary>
        private readonly Queue<Action> commandQueue = new Queue<Action>();
        private readonly WebView webView;

        public HtmlView()
        {
            InitializeComponent();

            var keyboardHandler = new KeyboardHandler();
            // Every raw key-down the browser reports is offered to the BrowserKey subscribers
            // through Apply.
            keyboardHandler.KeyDown += keyData => BrowserKey.Apply(bk => bk(keyData), false);

            var requestHandler = new RequestHandler();

            // BeginInvoke posts the event to the control's thread without making the browser
            // callback wait for the subscribers.
            requestHandler.FileDownload += () =>
                {
                    if (FileDownload != null)
                        BeginInvoke(FileDownload);
                };
            
            webView = new WebView
                {
                    MenuHandler = new MenuHandler(),
                    KeyboardHandler = keyboardHandler,
                    LifeSpanHandler = new LifeSpanHandler(),
                    RequestHandler = requestHandler,
                    Dock = DockStyle.Fill
                };
            // This subscription is what eventually drains commandQueue; without it, commands
            // issued before initialization would never run.
            webView.PropertyChanged += WebViewOnPropertyChanged;
            Controls.Add(webView);
        }

        private void WebViewOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Invoke runs each reaction synchronously on the control's thread. Property names
            // other than the five below are ignored.
            Action<Action> invoket = action => Invoke(action);
            switch (e.PropertyName)
            {
                case "IsBrowserInitialized":
                    invoket(() =>
                    {
                        // The flag is rechecked here because the notification only says the
                        // property changed, not that it became true.
                        if (webView.IsBrowserInitialized)
                            ProcessCommandQueue();
                    });
                    break;
                case "Title":
                    invoket(() => { if (TitleChanged != null) TitleChanged(); });
                    break;
                case "Address":
                    invoket(() => { if (AddressChanged != null) AddressChanged(); });
                    break;
                case "CanGoBack":
                    invoket(() => { if (CanGoBackChanged != null) CanGoBackChanged(); });
                    break;
                case "CanGoForward":
                    invoket(() => { if (CanGoForwardChanged != null) CanGoForwardChanged(); });
                    break;
            }
        }

        public event Action CanGoBackChanged;
        public event Action CanGoForwardChanged;
        public event Action AddressChanged;
        public event Action TitleChanged;
        public event Func<Keys, bool> BrowserKey;
        bool IHtmlView.CanGoBack { get { return webView.CanGoBack; } }
        string IHtmlView.Address { get { return webView.Address; } }
        string IHtmlView.Title { get { return webView.Title; } }
        bool IHtmlView.CanGoForward { get { return webView.CanGoForward; } }
        public event Action FileDownload;

        void IHtmlView.Back()
        {
            ExecuteCommand(() => webView.Back());
        }

        void IHtmlView.Forward()
        {
            ExecuteCommand(() => webView.Forward());
        }

        void IHtmlView.Reload()
        {
            ExecuteCommand(() => webView.Reload());
        }

        void IHtmlView.Load(string url)
        {
            ExecuteCommand(() => webView.Load(url));
        }

        Control IHtmlView.GetControl()
        {
            return this;
        }

        /// <summary>
        /// Callers may be on any thread, so both the initialization check and the enqueue happen
        /// inside Invoke on the control's thread. For example, Load(a) then Reload() before
        /// initialization leaves [Load a, Reload] queued, and they are replayed in that order once
        /// the browser is ready.
        /// </summary>
        private void ExecuteCommand(Action command)
        {
            Invoke(new Action(() =>
                {
                    if (webView.IsBrowserInitialized)
                        command();
                    else
                        commandQueue.Enqueue(command);
                }));
        }

        private void ProcessCommandQueue()
        {
            // Drains in FIFO order. A command that calls ExecuteCommand again runs immediately,
            // because Invoke on the owning thread runs inline and the browser is already
            // initialized.
            while (commandQueue.Count > 0)    
                commandQueue.Dequeue()();
        }

        private class MenuHandler : IMenuHandler
        {
            public bool OnBeforeMenu(IWebBrowser browser)
            {
                return true;
            }
        }

        private class KeyboardHandler : IKeyboardHandler
        {
            public event Func<Keys, bool> KeyDown;
            private const int SHIFT_MODIFIER = 1 << 0;
            private const int CONTROL_MODIFIER = 1 << 1;
            private const int ALT_MODIFIER = 1 << 2;

            /// <summary>
            /// Turns a raw key-down into a WinForms Keys value by OR-ing modifier flags onto the
            /// key code. For example, code 67 with modifiers 3 (shift and control bits) becomes
            /// Keys.C | Keys.Shift | Keys.Control. Other event types, or no subscriber, return
            /// false.
            /// </summary>
            public bool OnKeyEvent(IWebBrowser browser, KeyType type, int code, int modifiers, bool isSystemKey, bool isAfterJavaScript)
            {
                if (KeyDown == null || type != KeyType.RawKeyDown) return false;
                var key = (Keys) code;
                if ((modifiers & SHIFT_MODIFIER) == SHIFT_MODIFIER)
                    key |= Keys.Shift;
                if ((modifiers & CONTROL_MODIFIER) == CONTROL_MODIFIER)
                    key |= Keys.Control;
                if ((modifiers & ALT_MODIFIER) == ALT_MODIFIER)
                    key |= Keys.Alt;
                return KeyDown(key);
            }
        }

        private class LifeSpanHandler : ILifeSpanHandler
        {
            /// <summary>
            /// Popups are not opened inside the view. The URL is passed to BrowserUtil.OpenUrl, and
            /// true is returned for every popup.
            /// </summary>
            public bool OnBeforePopup(IWebBrowser browser, string url, ref int x, ref int y, ref int width, ref int height)
            {
                BrowserUtil.OpenUrl(url);
                return true;
            }

            public void OnBeforeClose(IWebBrowser browser)
            {
            }
        }

        private class RequestHandler : IRequestHandler
        {
            public event Action FileDownload;

            public bool OnBeforeBrowse(IWebBrowser browser, IRequest request, NavigationType naigationvType, bool isRedirect)
            {
                return false;
            }

            public bool OnBeforeResourceLoad(IWebBrowser browser, IRequestResponse requestResponse)
            {
                return false;
            }

            public void OnResourceResponse(IWebBrowser browser, string url, int status, string statusText, string mimeType, WebHeaderCollection headers)
            {
            }

            /// <summary>
            /// Only signals that a download was requested. No handler is assigned, the mime type,
            /// file name and length go unused, and false is returned.
            /// </summary>
            public bool GetDownloadHandler(IWebBrowser browser, string mimeType, string fileName, long contentLength, ref IDownloadHandler handler)
            {
                FuncUtil.CallMeMaybe(FileDownload);
                return false;
            }

            public bool GetAuthCredentials(IWebBrowser browser, bool isProxy, string host, int port, string realm, string scheme, ref string username, ref string password)
            {
                return false;
            }
        }
    }
}
