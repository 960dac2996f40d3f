/*
 * Describes a form element that hosts an embedded web browser and is configured through chainable
 * setters. Creating the control wraps a single WebBrowser in a panel. The spec keeps that browser
 * in webBrowser and reuses it while it is not disposed, so repeated control creation shares one
 * browser. Browser events are forwarded through lambdas that read the callback fields when the
 * events fire, so handlers assigned after creation still take effect. PostMessage and
 * OnLoadErrorGoTo act on the stored browser, and DisposeBrowser disposes it and drops the stored
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.WebBrowser;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.UIFramework
{
    public class WebViewSpec : FluentFormElement<WebViewSpec>
    {
        /// <summary>
        /// Holds the browser between control creations; it stays None until the first creation.
        /// </summary>
        private Option<WebBrowser> webBrowser = Option.None;
        private readonly string url;
        private ColorSchemeColor backgroundColor;
        private Action onLoadError;
        private Action<string, JsonObject> messageHandler;
        private Action<bool> onFocusChange;
        private int? desiredHeight;
        private bool focusOnInit = false;
        private bool hasBorder;
        private ColorSchemeColor borderColor;
        /// <summary>
        /// These are fixed at construction, unlike the settings made through the fluent setters.
        /// </summary>
        private readonly bool allowReload;
        private readonly bool allowDevTools;

        public WebViewSpec(string url, bool allowReload = false, bool allowDevTools = false)
        {
            this.url = url;
            this.allowReload = allowReload;
            this.allowDevTools = allowDevTools;
        }

        internal override bool IsResizable => true;

        internal override bool StretchVertically => true;

        public override IEnumerable<IGroup> Groups => Enumerable.Empty<IGroup>();

        internal override bool IsEquivalentTo(FormElement that)
        {
            // Equivalence is reference identity, so a second spec with the same url is not
            // equivalent.
            return this == that;
        }

        private Control CreateEtoControl()
        {
            // Sometimes, due to theme changes in the modeler, the panel will be
            // recreated without the web browser being disposed. In that case,
            // we use the already existing instance instead of constructing a
            // new one to avoid CWUA5001.
            var webBrowser = GetOrCreateWebBrowser();
            var panel = new Panel {ID = "webBrowserPanel"};
            // With a border, an outer panel with 1 pixel of padding and borderColor as its
            // background frames its content.
            if (hasBorder)
            {
                panel = new Panel {Content = panel, Padding = 1, BackgroundColor = borderColor};
            }

            panel.Content = webBrowser;
            // Without SetHeight, the panel keeps the height it already has.
            panel.Height = desiredHeight ?? panel.Height;
            if (focusOnInit)
            {
                // The focus request is made while the control is being built.
                webBrowser.Focus();
            }

            return panel;
        }

        private WebBrowser GetOrCreateWebBrowser()
        {
            // A disposed browser is treated like a missing one, so disposal, through
            // DisposeBrowser or elsewhere, leads to a new instance.
            if (webBrowser.HasValue && !webBrowser.Value.IsDisposed)
            {
                return webBrowser.Value;
            }

            // These settings are read only here, so a later BackgroundColor call, for example,
            // does not reach a browser that already exists.
            var newWebBrowser = new WebBrowser
            {
                Address = url,
                AllowReload = allowReload,
                AllowDevTools = allowDevTools,
                BackgroundColor = backgroundColor
            };
            // Each lambda reads its field when the event fires, so callbacks assigned after the
            // browser exists are still used, and an unset callback is skipped.
            newWebBrowser.LoadError += (_, _) => onLoadError?.Invoke();
            newWebBrowser.Message += (_, args) => messageHandler?.Invoke(args.Message, args.Data);
            newWebBrowser.GotFocus += (_, _) => onFocusChange?.Invoke(true);
            newWebBrowser.LostFocus += (_, _) => onFocusChange?.Invoke(false);
            webBrowser = newWebBrowser;
            return newWebBrowser;
        }

        internal override Control CreateControl(IUIFrameworkControlInner propertiesControl)
        {
            return CreateEtoControl();
        }

        public WebViewSpec SetMessageHandler(Action<string, JsonObject> handler)
        {
            messageHandler = handler;
            return this;
        }

        /// <summary>
        /// Will focus the web view after it loads.
        /// </summary>
        /// <returns>The WebViewSpec.</returns>
        public WebViewSpec FocusOnInit()
        {
            focusOnInit = true;
            return this;
        }


        public WebViewSpec SetHeight(int height)
        {
            desiredHeight = height;
            return this;
        }

        public WebViewSpec OnFocusChange(Action<bool> handler)
        {
            onFocusChange = handler;
            return this;
        }

        public WebViewSpec OnLoadErrorGoTo(string errorUrl)
        {
            // The error address is applied to whichever browser is stored when the load error
            // occurs, not to the browser that existed when this was configured.
            onLoadError = () =>
            {
                webBrowser.Do(browser => { browser.Address = errorUrl; });
            };
            return this;
        }

        public WebViewSpec BackgroundColor(ColorSchemeColor color)
        {
            backgroundColor = color;
            return this;
        }

        public WebViewSpec HasBorder(bool newHasBorder = true)
        {
            hasBorder = newHasBorder;
            return this;
        }

        public WebViewSpec SetBorderColor(ColorSchemeColor color)
        {
            borderColor = color;
            return this;
        }

        public virtual void PostMessage(string message, [CanBeNull] object data = null)
        {
            // The post is marshalled onto the UI thread through Application.Instance.Invoke, and
            // webBrowser is read when that call runs.
            Application.Instance.Invoke(() => webBrowser.Value.PostMessage(message, data));
        }

        /// <summary>
        /// Explictly disposes of the underlying webbrowser. DANGEROUS but neccesary when you do not
        /// want to rely on GC.
        /// </summary>
        public void DisposeBrowser()
        {
            // With no browser stored, there is nothing to dispose.
            if (!webBrowser.HasValue)
            {
                return;
            }

            webBrowser.Value.Dispose();
            // Replaces the stored reference so the disposed instance is no longer held by this
            // spec.
            webBrowser = (WebBrowser)null;
        }
    }
}
