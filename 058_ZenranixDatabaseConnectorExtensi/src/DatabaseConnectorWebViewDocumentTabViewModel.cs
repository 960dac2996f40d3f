/*
 * Tab view model for a database connection document. It forwards every message from its web view,
 * together with that web view, to the callback it was given. It also points the web view at either
 * a bundled local page or the extension's web server page.
 */
using Zenranix.DatabaseConnector.Library.Constants;
using Zenranix.StudioPro.ExtensionsAPI.UI.Document;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;
using System.IO;
using System.Reflection;
using System.Web;
using Zenranix.DatabaseConnector.Extension.Utilities;

namespace Zenranix.DatabaseConnector.Extension;

internal class DatabaseConnectorWebViewDocumentTabViewModel : WebViewDocumentTabViewModel
{
    private readonly Action<MessageReceivedEventArgs, IWebView> receivedMessageFromWebViewer;
    private readonly bool IsDarkTheme;

    public DatabaseConnectorWebViewDocumentTabViewModel(Action<MessageReceivedEventArgs, IWebView> receivedMessageFromWebViewer, bool isDarkTheme)
	{
        this.receivedMessageFromWebViewer = receivedMessageFromWebViewer;
        IsDarkTheme = isDarkTheme;
	}

    public override void InitWebView(IWebView webView)
    {
        webView.MessageReceived += (DataWeView, e) => receivedMessageFromWebViewer.Invoke(e, webView);
        // While ExtensionState has no web server base URL, the page is a path-encoded file URI
        // beside the entry assembly; otherwise it is the served edit-document route.
        var uriBuilder = new UriBuilder(ExtensionState.GetInstance.WebServerBaseUrl == null ?
            new Uri("file://" + HttpUtility.UrlPathEncode(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), IMxConstants.DUMMY_WEB_PATH)), UriKind.Absolute) : 
            new Uri(UriUtils.GetReactWebUri("/edit-document")))
        {
            Query = $"theme={ThemeUtils.GetTheme(IsDarkTheme)}&lng={UriUtils.GetStudioProLanguage()}"
        };
        webView.Address = uriBuilder.Uri;
    }
}
