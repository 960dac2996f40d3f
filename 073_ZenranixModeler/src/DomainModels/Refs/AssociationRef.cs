/*
 * Stored reference to an association, optionally reached through the indirect entity reference
 * held by the MemberRef base. CollectUsages reports the association as a usage. The identifier
 * cannot become null, because both the constructor and the private setter throw on null.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels.Refs
{
	[ModelClass("DomainModels", "AssociationRef", SdkName = "DomainModels$AssociationRef")]
	public sealed class AssociationRef : MemberRef, IHasUsages
	{
		private AssociationIdentifier associationId;

		public AssociationRef(IDocumentObject container, IndirectEntityRef entityRef, [NotNull] AssociationIdentifier associationId)
			: base(container, entityRef)
		{
			if (associationId == null)
			{
				throw new ArgumentNullException(nameof(associationId));
			}

			this.associationId = associationId;
		}

		/// <summary>
		/// Used implicitly, not by shown code. The placeholder identifier keeps the non-null rule
		/// true from construction.
		/// </summary>
		[UsedImplicitly]
		private AssociationRef(IDocumentObject container)
			: this(container, null, AssociationIdentifier.FromString("Dummy.Association"))
		{
		}

		[ModelProperty("Association", RetentionType.SERIALIZED, SdkName="association")]
		public AssociationIdentifier AssociationId
		{
			get
			{
				return associationId;
			}
			private set
			{
				if (value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}
				associationId = value;
			}
		}
		
		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, AssociationId, "Association", null, null,true);
		}
	}
}
