/*
 * Builds a new ProxyAwareHttpClient on each Create call, pairing the given proxy settings with the
 * one IWebProxyManager injected into the factory. Every client it creates therefore shares that
 * manager.
 */
namespace Zenranix.Modeler.Utility.Rest
{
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
