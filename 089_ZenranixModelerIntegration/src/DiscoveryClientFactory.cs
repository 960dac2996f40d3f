using System.Web.Services.Discovery;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Gives the WSDL compiler a discovery client: the framework's DiscoveryClientProtocol, which
    /// downloads a WSDL or XSD document and everything it references.
    /// </summary>
    [Service]
    class DiscoveryClientFactory : IDiscoveryClientFactory
    {
        public IDiscoveryClient Create()
        {
            return new DiscoveryClient();
        }

        private sealed class DiscoveryClient : DiscoveryClientProtocol, IDiscoveryClient
        {
            void IDiscoveryClient.DiscoverAny(string url)
            {
                DiscoverAny(url);
            }
        }
    }
}
