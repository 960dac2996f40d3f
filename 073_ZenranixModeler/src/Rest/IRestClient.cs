/*
 * Wraps REST calls in RestSharp request and response types. IRestClientFactory builds an
 * IRestClient from a base URL and a user agent, and can also take a Newtonsoft JsonSerializer. The
 * client runs a request either blocking or as a Task and deserializes the response into TResponse.
 * IRestSharpClient offers a lower-level surface that can register and clear deserializers per
 * content type and build the final Uri of a request.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Deserializers;

namespace Zenranix.Modeler.Rest
{
    public interface IRestClientFactory
    {
        IRestClient Create(string baseUrl, string userAgent);

        IRestClient Create(string baseUrl, string userAgent, JsonSerializer jsonSerializer);
    }

    public interface IRestClient
    {
        /// <summary>
        /// The new() constraint requires TResponse to have a public parameterless constructor;
        /// IRestSharpClient.Execute does not add this constraint.
        /// </summary>
        IRestResponse<TResponse> Execute<TResponse>(IRestRequest request) where TResponse : new();

        Task<IRestResponse<TResponse>> ExecuteAsync<TResponse>(IRestRequest request) where TResponse : new();
    }

    public interface IRestSharpClient
    {
        string UserAgent { get; set; }

        IRestResponse<TResponse> Execute<TResponse>(IRestRequest request);

        Task<IRestResponse<TResponse>> ExecuteAsync<TResponse>(IRestRequest request) where TResponse : new();

        void AddHandler(string contentType, IDeserializer deserializer);

        void ClearHandlers();

        System.Uri BuildUrl(IRestRequest request);
    }
}
