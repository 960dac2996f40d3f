/*
 * Serves the extension's bundled web files from its web folder through the Studio Pro web server,
 * falling back to the React index page.
 */
using Zenranix.DatabaseConnector.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebServer;
using MimeTypes;
using System.ComponentModel.Composition;
using System.Net;

namespace Zenranix.DatabaseConnector.Extension.Webserver;

[Export(typeof(WebServerExtension))]
internal class MxWebServerExtension : WebServerExtension
{
    private string WebRootDirPath = string.Empty;

    [ImportingConstructor]
    private MxWebServerExtension(StudioProServices studioProServices)
    {
        // Resolved once per instance through the static service, which the injected parameter
        // ensures is set.
        WebRootDirPath = StudioProServices.ExtensionFileService.ResolvePath("web");
    }

    public override void InitializeWebServer(IWebServer webServer)
    {
        webServer.AddRoute("/", (req, res, canToken) =>
        {
            HandleWebRequest(req, res, canToken);
            return Task.CompletedTask;
        });
    }

    private void HandleWebRequest(HttpListenerRequest req, HttpListenerResponse res, CancellationToken canToken)
    {
        var url = req.Url.GetLeftPart(UriPartial.Path);
        // Assumes the URL starts with ExtensionState.WebServerBaseUrl, set in MxDocumentMenu;
        // cutting that prefix's length leaves a relative path such as web-react/main.js.
        url = url.Substring(ExtensionState.GetInstance.WebServerBaseUrl.AbsoluteUri.Length);
        url = Path.Combine(WebRootDirPath, url.Replace("/", Path.DirectorySeparatorChar.ToString()).Replace("\\", Path.DirectorySeparatorChar.ToString()));
        // Missing files and paths resolving outside the root, through .. segments or a rooted
        // remainder Path.Combine keeps as is, get web-react/index.html.
        if (!File.Exists(url) || !IsInsideWebRoot(url))
        {
            url = Path.Combine(WebRootDirPath, "web-react", "index.html");
        }
        var output = File.ReadAllBytes(url);
        res.ContentType = MimeTypeMap.GetMimeType(Path.GetExtension(url));
        res.OutputStream.Write(output, 0, output.Length);
    }

    private bool IsInsideWebRoot(string aPath)
    {
        var root = Path.GetFullPath(string.IsNullOrEmpty(WebRootDirPath) ? "." : WebRootDirPath);
        // The trailing separator stops a sibling folder whose name begins with the root's name
        // from matching; case is ignored only on Windows.
        var rootWithSeparator = root.EndsWith(Path.DirectorySeparatorChar.ToString()) || root.EndsWith(Path.AltDirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
        var fullPath = Path.GetFullPath(aPath);
        return fullPath.StartsWith(rootWithSeparator,
            Environment.OSVersion.Platform == PlatformID.Win32NT ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
    }
}
