/*
 * Wraps RestSharp request execution behind an interface, with synchronous typed and untyped calls
 * plus an asynchronous typed call.
 */
using System.Threading.Tasks;

using RestSharp;

namespace Zenranix.Modeler.Utility.Network.Rest
{
    public interface IRestClient
    {
        RestResponse<TResponse> Execute<TResponse>(RestRequest request);

        RestResponse Execute(RestRequest request);

        Task<RestResponse<TResponse>> ExecuteAsync<TResponse>(RestRequest request);
    }
}
