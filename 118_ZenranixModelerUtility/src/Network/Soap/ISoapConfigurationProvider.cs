/*
 * Supplies the WCF parts of a SOAP call: an endpoint address looked up by configuration name, a
 * binding chosen from that address, and an endpoint behavior.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace Zenranix.Modeler.Utility.Network.Soap
{
    public interface ISoapConfigurationProvider
    {
        EndpointAddress GetEndpoint(string configName);

        Binding GetBinding(EndpointAddress endpoint);

        IEndpointBehavior GetHttpMessageHandlerEndpointBehavior();
    }
}
