/*
 * Stored reference to an attribute, with an optional indirect entity reference from the MemberRef
 * base leading to it. ToPath turns it back into an AttributePath, and the description uses that
 * path to show the attribute in brackets. The constructor and the private setter keep the
 * attribute identifier non-null, and CollectUsages reports it as a usage.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Refs
{
	[UINameAttribute("Attribute")]
	[ModelClass("DomainModels", "AttributeRef", SdkName = "DomainModels$AttributeRef")]
	public sealed class AttributeRef : MemberRef, IDescribable, IHasUsages
	{
		private AttributeIdentifier attributeId;

		public AttributePath ToPath()
		{
			// A null entity reference gives a null entity path, and so a direct AttributePath. The
			// AttributePath constructor also turns a stepless path into a direct one.
			return new AttributePath(EntityRef?.ToPath(), AttributeId);
		}

		LocalizableString IDescribable.GetCustomDescription(DescriptionType descriptionType)
		{
			LocalizableString baseDescription = LocalizableDescription.Type(GetType());
			// Levels below Instance show only the type name. Instance and above append the path
			// description in brackets.
			if (descriptionType < DescriptionType.Instance)
			{
				return baseDescription;
			}
			return baseDescription.Concat(" [" + ToPath().GetDescription() + "]");
		}

		public AttributeRef(IDocumentObject container, IndirectEntityRef entityRef, [NotNull] AttributeIdentifier attributeId)
			: base(container, entityRef)
		{
			if (attributeId == null)
			{
				throw new ArgumentNullException(nameof(attributeId));
			}

			this.attributeId = attributeId;
		}

		/// <summary>
		/// Used implicitly. The placeholder identifier keeps the attribute non-null from
		/// construction.
		/// </summary>
		[UsedImplicitly]
		private AttributeRef(IDocumentObject container)
			: this(container, null, AttributeIdentifier.FromString("Dummy.Dummy.Attribute"))
		{
		}

		[ModelProperty("Attribute", RetentionType.SERIALIZED, SdkName="attribute")]
		public AttributeIdentifier AttributeId
		{
			get
			{
				return attributeId;
			}
			private set
			{
				if (value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}
				attributeId = value;
			}
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, AttributeId, "Attribute", null, null, true);
		}
	}
}
