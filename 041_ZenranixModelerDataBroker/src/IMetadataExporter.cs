/*
 * Writes a published Kafka service's metadata to a file and reads a file back as a
 * KafkaServiceDescriptor, reporting outcomes as Result values.
 */
using System.Security;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataBroker
{
    public interface IMetadataExporter
    {
        Result Export(PublishedKafkaService service, [NotNull] string filename);
        Result<KafkaServiceDescriptor> Import([NotNull] string filename);
    }
}
