namespace Zenranix.StudioPro.ExtensionsAPI.UI.WebView;

/// <summary>
/// Represents a web view that can be embedded in the Studio Pro user interface.
/// </summary>
public interface IWebView
{
    /// <summary>
    /// Gets or sets the web page address that will be loaded into the web view.
    /// </summary>
    Uri? Address { get; set; }

    /// <summary>
    /// Happens when a message has been received from the web browser.
    /// This will require the open the javascript bridge.
    /// Open the javascript bridge using ShowDevTools in order to test messages.
    /// </summary>
    event EventHandler<MessageReceivedEventArgs> MessageReceived;

    /// <summary>
    /// Shows the browser DevTools.
    /// </summary>
    void ShowDevTools();

    /// <summary>
    /// Reloads the WebView
    /// </summary>
    /// <param name="ignoreCache">True to reload ignoring any cached data.</param>
    void Reload(bool ignoreCache = false);

    /// <summary>
    ///  Sends a message to client JavaScript code.
    /// </summary>
    /// <param name="message">The message to be sent.</param>
    /// <param name="data">The data to be sent.</param>
    void PostMessage(string message, object? data = null);
}
