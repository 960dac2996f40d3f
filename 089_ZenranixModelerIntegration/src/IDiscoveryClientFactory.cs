/*
 * Creates IDiscoveryClient instances for web service discovery.
 */
namespace Zenranix.Modeler.Integration
{
    public interface IDiscoveryClientFactory
    {
        IDiscoveryClient Create();
    }
}
