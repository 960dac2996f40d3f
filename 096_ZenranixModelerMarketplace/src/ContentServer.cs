/*
 * Serves the extension's local HTML pages and static assets through the host web server.
 * InitializeWebServer resolves the four page files once, and each page route's lambda captures its
 * path. The Scripts, Styles and Icons routes share ServeReferencedContent. It maps the request
 * path under Resources/WebContent, answers 404 for anything that resolves outside that directory,
 * and picks a content type from the file extension. Both kinds of route end in ServeContent, which
 * reads the whole file and writes it to the response. The route-name constants are also used by
 * the view models to build local page addresses.
 */
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebServer;
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Marketplace
{
  [Export(typeof(WebServerExtension))]
  public class ContentServer : WebServerExtension
  {
    public const string INDEX = "index";
    public const string LOGIN = "login";
    public const string CONNECTING = "connecting";
    public const string UNAVAILABLE = "unavailable";

    private IExtensionFileService _extensionFileService;

    [ImportingConstructor]
    public ContentServer(IExtensionFileService extensionFileService)
    {
      _extensionFileService = extensionFileService;
    }

    public override void InitializeWebServer(IWebServer webServer)
    {
      // Pages live one level deeper than the assets, under Pages, so page routes never reach asset
      // files and asset routes reach only what sits under WebContent.
      string[] webContentDir = { "Resources", "WebContent", "Pages" };
      var indexPath = webContentDir.Append("index.html").ToArray();
      var loginPath = webContentDir.Append("StudioProUserNotSignedIn.html").ToArray();
      var connectingPath = webContentDir.Append("MarketplaceConnectingIndicator.html").ToArray();
      var unavailablePath = webContentDir.Append("MarketplaceUnavailable.html").ToArray();

      var indexFilePath = _extensionFileService.ResolvePath(indexPath);
      var loginFilePath = _extensionFileService.ResolvePath(loginPath);
      var connectingFilePath = _extensionFileService.ResolvePath(connectingPath);
      var unavailableFilePath = _extensionFileService.ResolvePath(unavailablePath);

      webServer.AddRoute("Scripts", ServeReferencedContent);
      webServer.AddRoute("Styles", ServeReferencedContent);
      webServer.AddRoute("Icons", ServeReferencedContent);
      webServer.AddRoute(INDEX, (_, response, token) => ServeWebPage(indexFilePath, response, token));
      webServer.AddRoute(LOGIN, (_, response, token) => ServeWebPage(loginFilePath, response, token));
      webServer.AddRoute(CONNECTING, (_, response, token) => ServeWebPage(connectingFilePath, response, token));
      webServer.AddRoute(UNAVAILABLE, (_, response, token) => ServeWebPage(unavailableFilePath, response, token));
    }

    private async Task ServeReferencedContent(HttpListenerRequest request, HttpListenerResponse response, CancellationToken cancellationToken)
    {
      // Strips the web server's base path, leaving the route-relative part. For example, if the
      // base path were "/x/", a request for "/x/Scripts/a.js" would become "Scripts/a.js", which
      // is then resolved under WebContent.
      var path = request.Url.AbsolutePath.Replace(WebServerBaseUrl.AbsolutePath, "");
      // The text after the last dot is the extension. A path with no dot yields the whole path,
      // which falls through to text/plain.
      var extension = path.Split(".").Last();
      var webContentDir = new string[] { "Resources", "WebContent" };
      // The trailing separator is trimmed so that the check below can append exactly one
      // separator.
      var baseDir = Path.TrimEndingDirectorySeparator(Path.GetFullPath(_extensionFileService.ResolvePath(webContentDir)));
      string filePath = Path.GetFullPath(_extensionFileService.ResolvePath(webContentDir.Append(path).ToArray()));

      // Appending the separator stops a sibling such as "WebContentX" from passing the prefix
      // test. The comparison ignores case.
      if (!filePath.StartsWith(baseDir + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
      {
        // The 404 response has no body, and no file is read.
        response.StatusCode = (int)HttpStatusCode.NotFound;
        return;
      }

      // Only js, css and png get specific types. The match is case-sensitive, so "JS" is served as
      // text/plain.
      var type = extension switch
      {
        "js" => "text/javascript",
        "css" => "text/css",
        "png" => "image/png",
        _ => "text/plain"
      };

      await ServeContent(filePath, response, type, cancellationToken);
    }

    /// <summary>
    /// The whole file is read into memory before writing. A missing file makes ReadAllBytesAsync
    /// throw, and that exception escapes to the route caller.
    /// </summary>
    private async Task ServeContent(string filePath, HttpListenerResponse response, string contentType, CancellationToken cancellationToken)
    {
      response.ContentType = contentType;
      var contentStream = response.OutputStream;

      var bytes = await File.ReadAllBytesAsync(filePath, cancellationToken);
      await contentStream.WriteAsync(bytes, cancellationToken);
    }
    private async Task ServeWebPage(string filePath, HttpListenerResponse response, CancellationToken cancellationToken)
    {
      await ServeContent(filePath, response, "text/html", cancellationToken);
    }

  }
}
