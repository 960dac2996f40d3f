using System.Threading.Tasks;
using RestSharp;
using RestSharp.Deserializers;

namespace Zenranix.Modeler.Rest
{
    /// <summary>
    /// The REST client of the platform services (Utility.Network.Rest.IRestClient, which hands back
    /// RestSharp's RestResponse classes) over a RestSharp client for one base URL and user agent,
    /// with the given deserializer for JSON responses.
    /// </summary>
    internal class RestServiceClient : Utility.Network.Rest.IRestClient
    {
        private readonly RestSharp.RestClient client;

        public RestServiceClient(string baseUrl, string userAgent, IDeserializer jsonDeserializer)
        {
            client = new RestSharp.RestClient(baseUrl) { UserAgent = userAgent };
            client.ClearHandlers();
            client.AddHandler("application/json", () => jsonDeserializer);
            client.AddHandler("text/json", () => jsonDeserializer);
        }

        public RestResponse<TResponse> Execute<TResponse>(RestRequest request) =>
            (RestResponse<TResponse>)client.Execute<TResponse>(request);

        public RestResponse Execute(RestRequest request) => (RestResponse)client.Execute(request);

        public async Task<RestResponse<TResponse>> ExecuteAsync<TResponse>(RestRequest request) =>
            (RestResponse<TResponse>)await client.ExecuteAsync<TResponse>(request).ConfigureAwait(false);
    }
}
