/*
 * Abstract base for an association's source, owned by an AbstractAssociation. Subclasses state the
 * navigability and from which side, parent or child, the association can be updated or created.
 */
namespace Zenranix.Modeler.DomainModels
{
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Storage;

	[ModelClass("DomainModels", "AssociationSource", SdkName = "DomainModels$AssociationSource")]
	public abstract class AssociationSource : DocumentObject<AbstractAssociation>
	{
		protected AssociationSource(AbstractAssociation container): base(container)
		{
		}

		public virtual Navigability Navigability { get; }

		public abstract bool UpdatableFromParent { get; }

		public abstract bool UpdatableFromChild { get; }

		public abstract bool CreatableFromParent { get; }

		public abstract bool CreatableFromChild { get; }
	}
}
