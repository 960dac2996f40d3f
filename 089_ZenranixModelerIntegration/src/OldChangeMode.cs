/*
 * Abstract base for the stored change modes of an old published OData resource, which owns them.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "ChangeMode")]
	public abstract class OldChangeMode : DocumentObject<OldPublishedODataResource>
	{
		protected OldChangeMode(OldPublishedODataResource container) : base(container) { }
	}
}
