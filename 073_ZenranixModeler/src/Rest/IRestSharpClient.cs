using System;
using System.Threading.Tasks;
using RestSharp;

namespace Zenranix.Modeler.Rest
{
    public interface IRestSharpClient
    {
        // Executes a RESTful http request
        RestResponse<TResponse> Execute<TResponse>(RestRequest request);

        /// <summary>
        /// This untyped overload does not deserialize the body into a type.
        /// </summary>
        RestResponse Execute(RestRequest request);

        // Executes a RESTful http request asynchronously
        Task<RestResponse<TResponse>> ExecuteAsync<TResponse>(RestRequest request);
        /// <summary>
        /// Gives the full URL the request would use, without sending it.
        /// </summary>
        Uri BuildUrl(RestRequest request);
    }
}
