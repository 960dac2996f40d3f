/*
 * A RestSharp client built on an HttpClient from the supplied factory, with the base URL and user
 * agent set through the client options. Because disposeHttpClient is true, disposing this client
 * also disposes that HttpClient. Its members forward to RestClient calls.
 */
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility.Network;
using System.Threading;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Utility;

using RestSharp.Serializers;

namespace Zenranix.Modeler.Rest
{
    public class RestSharpClient : RestClient, IRestSharpClient
    {
        /// <summary>
        /// The wrapping lambda allows configureSerialization to be null; in that case no serializer
        /// setup is applied.
        /// </summary>
        public RestSharpClient(IHttpClientFactory httpClientFactory, string baseUrl, string userAgent, Action<SerializerConfig> configureSerialization = null)
            : base(httpClientFactory.Create(), ConfigureOptions(baseUrl, userAgent), disposeHttpClient: true, configureSerialization: (config) =>
            {
                configureSerialization?.Invoke(config);
            })
        {
        }

        private static RestClientOptions ConfigureOptions(string baseUrl, string userAgent)
        {
            return new RestClientOptions(baseUrl)
            {
                UserAgent = userAgent,
            };
        }

        public RestResponse<TResponse> Execute<TResponse>(RestRequest request)
        {
            // The synchronous overloads pass the request's own Method along explicitly.
            return this.Execute<TResponse>(request, request.Method);
        }

        public RestResponse Execute(RestRequest request)
        {
            return this.Execute(request, request.Method);
        }

        public Task<RestResponse<TResponse>> ExecuteAsync<TResponse>(RestRequest request)
        {
            // No cancellation token is supplied, so callers of this overload cannot cancel the
            // request.
            return this.ExecuteAsync<TResponse>(request, CancellationToken.None);
        }

        public Uri BuildUrl(RestRequest request)
        {
            return this.BuildUri(request);
        }
    }
}
