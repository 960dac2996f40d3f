/*
 * Creates an HTTP client bound to the given proxy settings.
 */
namespace Zenranix.Modeler.Utility.Rest
{
    public interface IProxyAwareHttpClientFactory
    {
        IProxyAwareHttpClient Create(ProxySettings proxySettings);
    }
}
