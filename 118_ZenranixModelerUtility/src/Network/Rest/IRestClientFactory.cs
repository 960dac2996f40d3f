/*
 * Produces IRestClient instances from a base URL and user agent, optionally with a given
 * Newtonsoft JsonSerializer.
 */
using Newtonsoft.Json;

namespace Zenranix.Modeler.Utility.Network.Rest
{
    public interface IRestClientFactory
    {
        IRestClient Create(string baseUrl, string userAgent);

        IRestClient Create(string baseUrl, string userAgent, JsonSerializer jsonSerializer);
    }
}
