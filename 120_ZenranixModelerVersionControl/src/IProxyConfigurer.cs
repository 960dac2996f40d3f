/*
 * Sets a proxy host and port, and a user name and password.
 */
namespace Zenranix.Modeler.VersionControl {
    public interface IProxyConfigurer {
        void SetProxy(string host, int port);

        void SetCredentials(string userName, string password);
    }
}
