using System.IO;

namespace Zenranix.Modeler.UIFramework.WebView
{
    /// <summary>
    /// Interface for implementing Cef Scheme handlers.
    /// Each implementation of this interface will be registered by the WebView extension and then used by the Webview spec.
    /// </summary>
    [Utility.RegisterAll]
    public interface ICefSchemeHandler
    {
        /// <summary>
        /// Scheme name used in URLs for this handler.
        /// </summary>
        string SchemeName { get; }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        Stream GetResourceByName(string name);
    }
}
