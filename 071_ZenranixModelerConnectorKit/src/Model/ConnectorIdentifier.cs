/*
 * Identifies a Connector document by its module's identifier and the document's name, as
 * ConnectorDocumentType creates it.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.ConnectorKit.Model
{
	public class ConnectorIdentifier : NamedDocumentIdentifier<ConnectorIdentifier, Connector>
	{
		public ConnectorIdentifier(ModuleIdentifier moduleIdentifier, string name) : base(moduleIdentifier, name)
		{ }
	}
}
