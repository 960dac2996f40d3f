/*
 * Abstract base for the object in an association's Source; AssociationCapabilities reads its
 * Navigability.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
	[Storage.ModelClass("DomainModels", "AssociationSource", SdkName = "DomainModels$AssociationSource")]
	public abstract class AssociationSource : DocumentObject<AbstractAssociation>
	{
		public virtual AssociationNavigability Navigability { get; }

		protected AssociationSource(AbstractAssociation container) : base(container)
		{}
	}
}
