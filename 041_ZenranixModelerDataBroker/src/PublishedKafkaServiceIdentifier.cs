/*
 * Identifies a PublishedKafkaService by its parent module and name, passing both to the generic
 * named-document identifier base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataBroker
{
    [UIName("Published Kafka")]
    public class PublishedKafkaServiceIdentifier : NamedDocumentIdentifier<PublishedKafkaServiceIdentifier, PublishedKafkaService>
    {
        public PublishedKafkaServiceIdentifier(ModuleIdentifier parentId, string name) : base(parentId, name)
        {
        }
    }
}
