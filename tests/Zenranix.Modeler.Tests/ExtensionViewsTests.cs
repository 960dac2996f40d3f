using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CefSharp;
using Xunit;
using Zenranix.Modeler.Extensibility;
using Zenranix.Modeler.Extensibility.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Dialogs;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// Issue 50: the IDE's web view (083's WebViewAdapter over 072's WebBrowser) in the extensions' dialogs, tabs and document
    /// tabs. Under Mono the browser has the stand-in platform's plain handler, which the start registers where 002's WPF one
    /// does not load; there is no page: the test plays the page's side of the browser's message bus (002's MessageBus, which
    /// the page script makes window.chrome.webview over).
    /// </summary>
    public class ExtensionViewsTests
    {
        static ExtensionViewsTests()
        {
            if (Eto.Forms.Application.Instance == null)
                new Eto.Forms.Application(Eto.Platform.Instance ?? new Eto.Wpf.Platform()).Attach(null);
            typeof(Program).GetMethod("RegisterPlainWebBrowserHandler", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
        }

        /// <summary>The page's side of a web view: what it posts, and the messages its listener got.</summary>
        internal sealed class Page : IJavascriptCallback
        {
            private readonly Controls.WebBrowser.Windows.MessageBus bus;

            public Page(WebViewAdapter webView)
            {
                bus = ((Eto.Wpf.Forms.PlainWebBrowserHandler)webView.Browser.Handler).MessageBus;
                dynamic handler = new ExpandoObject();
                handler.handle = this;
                bus.RegisterMessageHandler(handler);
            }

            public List<(string message, string data)> Received { get; } = new List<(string, string)>();

            public void Post(string message, string jsonData = "{}") => bus.PostMessage(message, jsonData);

            public bool CanExecute => true;

            public Task<JavascriptResponse> ExecuteAsync(params object[] parms)
            {
                // The message, and its data as JSON with the channel.
                Received.Add(((string)parms[0], (string)((object[])parms[1])[0]));
                return Task.FromResult(new JavascriptResponse { Success = true });
            }

            public void Dispose() { }
        }

        [Fact]
        public void TheWebViewsMessagesGoFromThePageToTheViewModelAndToThePageOnceItListens()
        {
            var webView = new WebViewAdapter { Address = new Uri("http://localhost:1/page.html") };
            var page = new Page(webView);
            var received = new List<MessageReceivedEventArgs>();
            webView.MessageReceived += (sender, e) => received.Add(e);

            // What the view model posts waits until the page reports its listener, which is the browser's, not the view model's.
            webView.PostMessage("Load", new { name = "Orders" });
            Assert.Empty(page.Received);
            page.Post("MessageListenerRegistered");
            Assert.Equal(("Load", "{\"name\":\"Orders\"}"), page.Received.Single());
            Assert.Empty(received);

            // Then what the page posts reaches the view model with its data, and what the view model posts goes straight on.
            page.Post("Save", "{\"name\":\"Customers\"}");
            Assert.Equal("Save", received.Single().Message);
            Assert.Equal("Customers", (string)received.Single().Data["name"]);
            webView.PostMessage("Saved");
            Assert.Equal("Saved", page.Received.Last().message);

            // A reload gives a new page: it listens afresh.
            webView.Reload();
            webView.PostMessage("Load");
            Assert.Equal(2, page.Received.Count);
            Assert.Equal("http://localhost:1/page.html", webView.Address.AbsoluteUri);
        }

        /// <summary>A dialog whose page asks to close it; its Closing handler may refuse.</summary>
        private sealed class ClosingDialog : WebViewModalDialogViewModel
        {
            public ClosingDialog() : base("Closing") { Width = 400; Height = 300; }

            public readonly ManualResetEventSlim Shown = new ManualResetEventSlim();
            public WebViewAdapter WebView;
            public bool Refuse;
            public int Closings;
            public int Closed;

            public override void InitWebView(IWebView webView)
            {
                WebView = (WebViewAdapter)webView;
                OnClosing = e => { Closings++; e.Cancel = Refuse; };
                OnClosed = () => Closed++;
                webView.MessageReceived += (sender, e) => new DialogService().CloseDialog(this);
                Shown.Set();
            }
        }

        [Fact]
        public void ADialogIsShownUntilItsViewModelClosesItUnlessItsClosingRefuses()
        {
            var dialog = new ClosingDialog { Refuse = true };
            var showing = Task.Run(() => new DialogService().ShowDialog(dialog));
            Assert.True(dialog.Shown.Wait(10000));
            var page = new Page(dialog.WebView);

            page.Post("Close");
            Assert.False(showing.Wait(200));
            Assert.Equal((1, 0), (dialog.Closings, dialog.Closed));

            dialog.Refuse = false;
            page.Post("Close");
            Assert.True(showing.Wait(10000));
            Assert.Equal((2, 1), (dialog.Closings, dialog.Closed));
        }
    }
}
