/*
 * Adds a "DataBrokerConfiguration" property to a JSON metadata stream. Its "publishedServices"
 * array has one object per published Kafka service, giving the broker URL and one entry per
 * exposed entity. Each entry holds the original and public entity names, the topic and an
 * attribute mapping. The caller owns the writer, which must be at a point where a property name
 * may be written. Each helper closes every object or array that it opens.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.DataBroker.Deployment
{
    [Service]
    public class DataBrokerMetadataWriter : IMetadataWriter
    {
        public void WriteMetadataProperties(IProject project, JsonWriter writer) {
            writer.WritePropertyName("DataBrokerConfiguration");
            writer.WriteStartObject();

            writer.WritePropertyName("publishedServices");
            writer.WriteStartArray();
            foreach (var publishedKafkaService in project.GetDocuments<PublishedKafkaService>())
            {
                WritePublishedKafkaService(publishedKafkaService, writer);
            }
            writer.WriteEndArray();

            writer.WriteEndObject();
        }

        private static void WritePublishedKafkaService(PublishedKafkaService service, JsonWriter writer) {
            writer.WriteStartObject();
            // The broker URL is written as the full name of the BrokerUrlId reference, not as a
            // resolved address.
            writer.WriteProperty("brokerUrl", service.BrokerUrlId.FullName);
            writer.WritePropertyName("entities");
            writer.WriteStartArray();
            foreach (var resource in service.Resources)
            {
                WritePublishedResource(resource, writer);
            }
            writer.WriteEndArray();
            writer.WriteEndObject();
        }

        private static void WritePublishedResource(PublishedKafkaResource resource, JsonWriter writer) {
            writer.WriteStartObject();
            writer.WriteProperty("originalEntityName", resource.Entity.FullName);
            // The public name is the entity's module name plus the exposed name. For example,
            // module "Sales" and exposed name "Order" give "Sales.Order".
            writer.WriteProperty("publicEntityName", resource.Entity.GetModule().Name + "." + resource.ExposedName);
            writer.WriteProperty("topicName", resource.TopicName);
            WriteAttributeMapping(resource, writer);
            writer.WriteEndObject();
        }

        private static void WriteAttributeMapping(PublishedKafkaResource resource, JsonWriter writer) {
            writer.WritePropertyName("attributeMapping");
            writer.WriteStartObject();
            foreach (var resourceAttribute in resource.Attributes)
            {
                // Keys are model attribute names and values are exposed names, for example
                // "Amount": "TotalAmount". Two attributes with the same name would write a
                // duplicate key.
                writer.WriteProperty(resourceAttribute.Attribute.Name, resourceAttribute.ExposedName);
            }
            writer.WriteEndObject();
        }
    }
}
