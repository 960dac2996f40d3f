namespace Zenranix.Modeler.Utility.Rest
{
    /// <summary>
    /// Builds clients bound to one set of proxy settings.
    /// </summary>
    public interface IProxyAwareHttpClientFactory
    {
        /// <summary>
        /// Create an instance of a http/https client which is proxy-aware.
        /// </summary>
        IProxyAwareHttpClient Create(ProxySettings proxySettings);
    }
}
