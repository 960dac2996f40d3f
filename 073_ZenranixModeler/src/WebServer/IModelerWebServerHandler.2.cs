using Zenranix.Modeler.Utility;
using System.Net;

namespace Zenranix.Modeler.WebServer
{
  /// <summary>
  /// RegisterAll handler that exposes a Prefix and handles HttpListener requests and responses.
  /// </summary>
  [RegisterAll]
  public interface IModelerWebServerHandler
  {
    string Prefix { get; }

    void Handle(HttpListenerRequest request, HttpListenerResponse response);
  }
}
