/*
 * Sets a proxy host and port, and the user credentials for the proxy.
 */
namespace Zenranix.Modeler.VersionControl
{
    public interface IProxyConfigurer
    {
        void SetProxy(string host, int port);
        void SetCredentials(string userName, string password);
    }
}
