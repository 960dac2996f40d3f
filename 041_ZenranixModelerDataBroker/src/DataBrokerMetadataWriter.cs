/*
 * Writes a project's published Kafka services into a JSON "DataBrokerConfiguration" object, so the
 * writer must be at a point where a property name may go. Each service becomes an object holding
 * its broker URL and an array of entity and topic pairs, written depth-first so every start call
 * is closed before its method returns.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.DataBroker
{
	[Service]
	public class DataBrokerMetadataWriter : IMetadataWriter
	{
		public void WriteMetadataProperties(IProject project, JsonWriter writer)
		{
			writer.WritePropertyName("DataBrokerConfiguration");
			writer.WriteStartObject();
			writer.WritePropertyName("publishedServices");
			writer.WriteStartArray();
			// With no matching documents the output is still valid: the object holds an empty
			// publishedServices array.
			foreach (PublishedKafkaService service in ProjectUtil.GetDocuments<PublishedKafkaService>(project, false, false))
			{
				WritePublishedKafkaService(service, writer);
			}
			writer.WriteEndArray();
			writer.WriteEndObject();
		}

		private static void WritePublishedKafkaService(PublishedKafkaService service, JsonWriter writer)
		{
			writer.WriteStartObject();
			// BrokerUrlId is cast to Identifier so its FullName can be written as the URL.
			JsonWriterUtil.WriteProperty(writer, "brokerUrl", ((Identifier)service.BrokerUrlId).FullName);
			writer.WritePropertyName("entities");
			writer.WriteStartArray();
			foreach (PublishedKafkaResource resource in service.Resources)
			{
				WritePublishedResource(resource, writer);
			}
			writer.WriteEndArray();
			writer.WriteEndObject();
		}

		private static void WritePublishedResource(PublishedKafkaResource resource, JsonWriter writer)
		{
			writer.WriteStartObject();
			// The entity's full name identifies the resource, paired with the topic it is
			// published on.
			JsonWriterUtil.WriteProperty(writer, "objectName", resource.Entity.FullName);
			JsonWriterUtil.WriteProperty(writer, "topicName", resource.TopicName);
			writer.WriteEndObject();
		}
	}
}
