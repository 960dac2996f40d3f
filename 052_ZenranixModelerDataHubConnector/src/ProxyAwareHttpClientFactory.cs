/*
 * Service-registered factory that gives every client it creates the given proxy settings and the
 * same proxy manager it was constructed with, so credentials set by any client go through that one
 * manager.
 */
namespace Zenranix.Modeler.DataHubConnector
{
    using Zenranix.Modeler.Utility;

    [Service]
    internal class ProxyAwareHttpClientFactory : IProxyAwareHttpClientFactory
    {
        private readonly IWebProxyManager webProxyManager;

        public ProxyAwareHttpClientFactory(IWebProxyManager webProxyManager)
        {
            this.webProxyManager = webProxyManager;
        }

        public IProxyAwareHttpClient Create(ProxySettings proxySettings)
        {
            return new ProxyAwareHttpClient(proxySettings, webProxyManager);
        }
    }
}
