using RestSharp;

namespace Zenranix.Modeler.Utility.Network.Rest
{
    public interface IRestServiceFactory
    {
        IRestClient CreateClient(string configurationKey);

        /// <summary>
        /// isSilentTokenRetrieval defaults to false; the request is built from a URI and an HTTP
        /// method, GET when none is given (as RestSharp's own RestRequest defaults).
        /// </summary>
        RestRequest CreateRequest(string uri, Method method = Method.GET, bool isSilentTokenRetrieval = false);
    }
}
