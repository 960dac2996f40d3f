/*
 * Base for references to an entity member, holding an optional indirect entity reference that
 * leads to the member's entity. Whenever a non-null entity reference is assigned, in the
 * constructor or the setter, this object becomes its container.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels.Refs
{
	[ModelClass("DomainModels", "MemberRef", SdkName = "DomainModels$MemberRef")]
	public abstract class MemberRef : DocumentObject<IDocumentObject>
	{
		private IndirectEntityRef entityRef;

		protected MemberRef(IDocumentObject container, IndirectEntityRef entityRef)
			: base(container)
		{
			this.entityRef = entityRef;
			if (EntityRef != null)
			{
				// The constructor sets the container through UndoManager.JustDo, while the setter
				// below assigns Container directly.
				UndoManager.JustDo(this, () => EntityRef.Container = this);
			}
		}

		[ModelProperty("EntityRef", RetentionType.SERIALIZED, SdkName="entityRef", IsPublic = true, Optional = true)]
		public IndirectEntityRef EntityRef
		{
			get
			{
				return entityRef;
			}
			protected set
			{
				entityRef = value;
				if (value != null)
				{
					value.Container = this;
				}
			}
		}
	}
}
