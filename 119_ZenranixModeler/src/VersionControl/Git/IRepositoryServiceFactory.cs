/*
 * Creates REST clients and requests for the repository service.
 */
using RestSharp;

namespace Zenranix.Modeler.VersionControl.Git
{
    public interface IRepositoryServiceFactory
    {
        Zenranix.Modeler.Rest.IRestClient CreateClient();
        /// <summary>
        /// A request defaults to GET and to non-silent token retrieval.
        /// </summary>
        IRestRequest CreateRequest(string uri, Method method = Method.GET, bool isSilentTokenRetrieval = false);
    }
}
