/*
 * Abstract base for a mapping document's link to a mapping source. Subclasses supply the source
 * and its identifier, and the link is valid only when the source has a root element.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Mappings", "MappingSourceReference", SdkName = "Mappings$MappingSourceReference")]
	public abstract class MappingSourceReference : DocumentObject<MappingDocument>
	{
		public bool HasValidSource()
		{
			return MappingSource?.RootElement != null;
		}

		public abstract IMappingSourceIdentifier MappingSourceId { get; }

		public abstract IMappingSource MappingSource { get; }

		protected MappingSourceReference(MappingDocument container) : base(container)
		{
		}
	}
}
