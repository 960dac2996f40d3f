using System.Threading.Tasks;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Class used to execute Http requests, via RestSharp
    /// </summary>
    public interface IRestExecutor
    {
        /// <summary>
        /// Sends the request for the given operation; SendRequestAsync does the same without
        /// blocking.
        /// </summary>
        HttpResponse SendRequest(HttpRequest httpRequest, RestOperation restOperation);
        Task<HttpResponse> SendRequestAsync(HttpRequest httpRequest, RestOperation restOperation);
    }
}
