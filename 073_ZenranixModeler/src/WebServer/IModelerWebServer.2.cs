namespace Zenranix.Modeler.WebServer
{
  /// <summary>
  /// Web server abstraction that builds a URL from a path.
  /// </summary>
  public interface IModelerWebServer
  {
    string GetUrl(string path);
  }
}
