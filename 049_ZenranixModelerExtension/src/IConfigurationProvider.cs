/*
 * Exposes the targeted services environment and the network credentials for a proxy.
 */
using System.Net;

namespace Zenranix.Modeler.Extension;

public interface IConfigurationProvider
{
    ServicesEnvironment TargetServices { get; }
    NetworkCredential ProxyCredentials { get; }
}
