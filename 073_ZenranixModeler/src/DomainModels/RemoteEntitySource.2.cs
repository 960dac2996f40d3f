/*
 * Declares the abstract base for entity sources tied to a remote schema entity. Subclasses must
 * expose the owning document identifier, the schema entity and its attributes, display and remote
 * names, a remote id and documentation. They must also map a schema attribute and a local
 * attribute to a MappedValue. IsEqualTo lets callers compare two sources by the subclass's own
 * rule rather than by reference.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "RemoteEntitySource", SdkName = "DomainModels$RemoteEntitySource")]
	public abstract class RemoteEntitySource : EntitySource
	{
		public abstract INamedDocumentIdentifier DocumentId { get; }

		public abstract IEnumerable<Attribute> SchemaAttributes { get; }

		public abstract string DisplayName { get; }

		public abstract Integration.DataContract.Schema.IEntity SchemaEntity { get; }

		public abstract MappedValue AttributeValue(Attribute schemaAttribute, Attr attribute);

		public abstract string GetRemoteName();

		public abstract string RemoteId { get; }

		public abstract bool IsEqualTo(RemoteEntitySource other);

		public abstract ElementDocumentation GetDocumentation();

		protected RemoteEntitySource(IEntity container)
			: base(container)
		{
		}
	}
}
