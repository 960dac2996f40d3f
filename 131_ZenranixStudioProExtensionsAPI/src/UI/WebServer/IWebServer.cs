/*
 * Declares registering an async handler for HttpListener requests under a URL prefix, with a
 * cancellation token passed to the handler.
 */
using System.Net;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.WebServer;

public delegate Task HandleWebRequestAsync(HttpListenerRequest request, HttpListenerResponse response, CancellationToken cancellationToken);

public interface IWebServer
{
    void AddRoute(string urlPrefix, HandleWebRequestAsync requestHandler);
}
