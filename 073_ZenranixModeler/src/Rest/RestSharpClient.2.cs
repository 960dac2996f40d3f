/*
 * Adapts RestSharp's RestClient to the IRestSharpClient interface that the RestClient wrapper
 * uses. It exposes ExecuteTaskAsync as ExecuteAsync and BuildUri as BuildUrl, with no behaviour of
 * its own.
 */
namespace Zenranix.Modeler.Rest
{
    using System;
    using System.Threading.Tasks;
    using RestSharp;

    internal class RestSharpClient : RestSharp.RestClient, IRestSharpClient
    {
        public RestSharpClient(string baseUrl) : base(baseUrl)
        {
        }

        public Task<IRestResponse<TResponse>> ExecuteAsync<TResponse>(IRestRequest request) where TResponse : new()
        {
            return base.ExecuteTaskAsync<TResponse>(request);
        }

        public Uri BuildUrl(RestSharp.IRestRequest request)
        {
            return BuildUri(request);
        }
    }
}
