/*
 * Abstract base for the stored read modes of an old published OData resource, which owns them.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "ReadMode")]
	public abstract class OldReadMode : DocumentObject<OldPublishedODataResource>
	{
		protected OldReadMode(OldPublishedODataResource container) : base(container) { }
	}
}
