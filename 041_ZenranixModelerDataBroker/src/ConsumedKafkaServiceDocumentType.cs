/*
 * Registers the consumed Kafka service document type by display name and gives each new document
 * an identifier built from its module's identifier and its name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataBroker
{
	[Service]
	public class ConsumedKafkaServiceDocumentType : NamedDocumentTypeNoView<ConsumedKafkaService>
	{
		public override string Name => "Consumed Kafka Service";

		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new ConsumedKafkaServiceIdentifier(module.Identifier, name);
		}
	}
}
