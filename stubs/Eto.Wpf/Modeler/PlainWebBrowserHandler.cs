// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): the plain handler of the IDE's own web browser control
// (072's WebBrowser), with no WPF or Chromium type in it, which the start gives the platform where 002's WPF handler
// does not load (under Mono). It names the IDE's control, so the IDE compiles it (Zenranix.Modeler.csproj), not the
// stand-in's project. There is no browser engine: it keeps its address and page script and loads nothing; the page's
// side of the messages is 002's MessageBus, as the WPF handler binds it for the page ("messageBus").
using System.Security;
using System.Text.Json;
using System.Text.Json.Nodes;
using Zenranix.Modeler.Controls.WebBrowser;
using Zenranix.Modeler.Controls.WebBrowser.Windows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Eto.Wpf.Forms
{
    public class PlainWebBrowserHandler : PlainControlHandler<WebBrowser, WebBrowser.IWebBrowserCallback>, WebBrowser.IWebBrowserHandler
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        public PlainWebBrowserHandler()
        {
            MessageBus.OnMessage += (message, jsonData) =>
                Callback.OnMessage(Widget, new WebBrowserMessageEventArgs(message, JsonNode.Parse(jsonData)?.AsObject(), null));
        }

        /// <summary>The bus a page would be given: what it posts is the browser's message, and it receives what is posted to it.</summary>
        public MessageBus MessageBus { get; } = new MessageBus();

        public bool SuspendEnabled { get; set; }
        public string Address { get; set; }
        public bool AllowReload { get; set; } = true;
        public bool AllowDevTools { get; set; }
        public bool IsPinchZoomEnabled { get; set; }
        public string UserAgent { get; set; }
        public string PageScript { get; set; }

        public void Reload(bool ignoreCache)
        {
            MessageBus.Reset();
            Callback.OnReload(Widget, global::System.EventArgs.Empty);
        }

        public void CreateBrowser() { }
        public void ShowDevTools() { }
        public void ZoomTo(double zoomFactor) { }
        public void SetIncognito() { }
        public void SetProxyAuthentication(string username, SecureString password) { }

        public void PostMessage(string message, object data, string channelID, JsonSerializerOptions options) =>
            MessageBus.PostMessageToBrowser(message, new object[] { JsonSerializer.Serialize(data, options), channelID });

        public void ReportError(string errorTitle, string errorDetails) => LoggerUtil.Error(logger, $"{errorTitle}: {errorDetails}");
    }
}
