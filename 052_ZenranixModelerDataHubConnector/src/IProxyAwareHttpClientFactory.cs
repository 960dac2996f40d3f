/*
 * Contract that builds an HTTP client bound to given proxy credentials.
 */
namespace Zenranix.Modeler.DataHubConnector
{
    public interface IProxyAwareHttpClientFactory
    {
        IProxyAwareHttpClient Create(ProxySettings proxySettings);
    }
}
