/*
 * Contract for producing HttpClient instances and exposing an HttpMessageHandler separately.
 */
using System.Net.Http;

namespace Zenranix.Modeler.Utility.Network
{
    public interface IHttpClientFactory
    {
        HttpClient Create();
        HttpMessageHandler GetHttpMessageHandler();
    }
}
