using System;
using Eto.Forms;
using Zenranix.Modeler.Controls.WebBrowser;
using Zenranix.Modeler.Core.Gui;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;

namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// The IDE's web view as the extensions see it: one of the IDE's browsers (072's WebBrowser), whose address, messages
    /// both ways, reload and dev tools it hands on. The extensions' pages talk through <c>window.chrome.webview</c>
    /// (postMessage of <c>{ message, data }</c>, "message" events carrying the same), which the page script makes over
    /// the browser's message bus. It is the panel that shows the browser in a dialog, tab, pane or document tab.
    /// </summary>
    public class WebViewAdapter : Panel, IWebView, IDockableWindowContent
    {
        /// <summary>
        /// <c>window.chrome.webview</c> over the browser's "messageBus" (002's MessageBus): the page's messages go to its
        /// postMessage, and what the IDE posts (the message, and its data as JSON with the channel) comes to the page's
        /// "message" listeners.
        /// </summary>
        private const string PageScript = @"(function () {
  if (window.chrome && window.chrome.webview) return;
  var listeners = [];
  var bound = CefSharp.BindObjectAsync('messageBus').then(function () {
    messageBus.registerMessageHandler({ handle: function (message, args) {
      var event = { data: { message: message, data: JSON.parse(args[0]) } };
      listeners.slice().forEach(function (listener) { listener(event); });
    } });
  });
  window.chrome = window.chrome || {};
  window.chrome.webview = {
    postMessage: function (envelope) {
      bound.then(function () { messageBus.postMessage(envelope.message, JSON.stringify(envelope.data || {})); });
    },
    addEventListener: function (type, listener) { if (type === 'message') listeners.push(listener); },
    removeEventListener: function (type, listener) { listeners = listeners.filter(function (l) { return l !== listener; }); }
  };
})();";

        public WebViewAdapter()
        {
            Browser = new WebBrowser { PageScript = PageScript };
            Browser.Message += (sender, e) => MessageReceived?.Invoke(this, new MessageReceivedEventArgs(e.Message, e.Data));
            Content = Browser;
        }

        /// <summary>
        /// The browser control the IDE shows.
        /// </summary>
        public WebBrowser Browser { get; }

        /// <summary>
        /// A web view that has loaded nothing yet is at about:blank (the view models compare it with where they go).
        /// </summary>
        public Uri Address
        {
            get => Uri.TryCreate(Browser.Address ?? "about:blank", UriKind.Absolute, out var address) ? address : null;
            set => Browser.Address = value?.AbsoluteUri;
        }

        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        public void ShowDevTools() => Browser.ShowDevTools();

        public void Reload(bool ignoreCache = false) => Browser.ReloadBrowser(ignoreCache);

        public void PostMessage(string message, object data = null) => Browser.PostMessage(message, data);
    }
}
