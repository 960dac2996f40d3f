using Zenranix.Modeler.Utility;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Zenranix.Modeler.WebServer
{
    /// <summary>
    /// Implementations of this interface can be automatically regsitered and discovered at runtime
    /// </summary>
    [RegisterAll]
    public interface IModelerWebServerHandler
    {
        /// <summary>
        /// The path prefix that this handler registers under.
        /// </summary>
        string Prefix { get; }
        /// <summary>
        /// ct defaults to CancellationToken.None when the caller passes none.
        /// </summary>
        Task HandleAsync(HttpListenerRequest request, HttpListenerResponse response, CancellationToken ct = default);
    }
}
