/*
 * Holds the proxy user name and password, set once, which the HTTP client passes to the proxy
 * manager after a 407.
 */
namespace Zenranix.Modeler.DataHubConnector
{
    using System.Security;

    public class ProxySettings
    {
        public string UserName { get; }
        public SecureString Password { get; }

        public ProxySettings(string userName, SecureString password)
        {
            UserName = userName;
            Password = password;
        }
    }
}
