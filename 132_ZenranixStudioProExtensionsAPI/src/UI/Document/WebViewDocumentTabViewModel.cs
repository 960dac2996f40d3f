using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Document;

/// <summary>
/// The view model for document editor that can show an Eto.Forms.WebView inside a tabbed window.
/// </summary>
public abstract class WebViewDocumentTabViewModel : DocumentTabViewModelBase
{
    /// <summary>
    /// In this callback the extension should add event handlers to interact with the web app and send/receive messages from it.
    /// </summary>
    /// <param name="webView">The web view that can be interacted by the extension</param>
    public abstract void InitWebView(IWebView webView);
}
