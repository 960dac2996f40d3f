/*
 * Builds the KafkaServiceDescriptor for a published service from its project's name and ID, the
 * service name, version, generated feed and metadata text, and its path.
 */
namespace Zenranix.Modeler.DataBroker
{
    using System;
    using Zenranix.Modeler.DataBroker.Services;

    public static class PublishedKafkaServiceExtensions
    {
        public static KafkaServiceDescriptor KafkaServiceDescriptor(this PublishedKafkaService service)
        {
            return new KafkaServiceDescriptor(
                service.GetProject().Name,
                service.GetProject().ID.ToString(),
                service.ServiceName,
                service.Version,
                service.GetServiceFeedData(),
                service.GetMetadataData(),
                service.Path);
        }

        /// <summary>
        /// Each call creates a fresh ServiceFeedBuilder, so the text reflects the service's state
        /// at the time of the call; GetMetadataData works the same way with MetadataBuilder.
        /// </summary>
        internal static string GetServiceFeedData(this PublishedKafkaService service)
        {
            var serviceFeedBuilder = new ServiceFeedBuilder(service);
            return serviceFeedBuilder.Build();
        }

        internal static string GetMetadataData(this PublishedKafkaService service)
        {
            var metadataBuilder = new MetadataBuilder(service);
            return metadataBuilder.Build();
        }
    }
}
