/*
 * Creates a ConsumedKafkaService in a module from data hub service details, entity source info and
 * a service feed.
 */
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.DataBroker
{
    public interface IConsumedKafkaServiceFactory
    {
        /// <summary>
        /// Callers may leave out the broker URL constant, which then defaults to null.
        /// </summary>
        ConsumedKafkaService CreateConsumedKafkaService(IModule module, DataHubServiceDetailsData serviceDetails,
            EntitySourceInfo entitySourceInfo, ServiceFeed serviceFeed, Constant brokerUrlConstant = null);
    }
}
