/*
 * Base class for structural properties in entity metadata. Create chooses the subclass by member
 * kind: ids and attributes are always accepted, and association ends only when their service does
 * not publish associations. Other members give None. Subclasses are not updatable, insertable or
 * required unless they override those flags, and a null IsFilterable or IsSortable means neither.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Microsoft.OData.Edm;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	internal abstract class MetadataProperty
	{
		public abstract PublishedMember Element { get; }
		public abstract bool? IsFilterable { get; }
		public abstract bool? IsSortable { get; }
		public abstract (Annotated<IEdmStructuralProperty> edmStructuralProperty, bool comesFromEnum) CreateEdmStructuralProperty(
			IEdmStructuredType declaringType,
			Func<Zenranix.Modeler.Enumerations.EnumerationIdentifier, IEdmEnumType> lookupEnumType
		);
		public bool IsKey => Element.PartOfKey;
		public virtual bool IsUpdatable => false;
		public virtual bool IsInsertable => false;
		public virtual bool IsRequired => false;

		public static Option<MetadataProperty> Create(PublishedMember publishedMember)
		{
			switch (publishedMember) {
				case PublishedId publishedId:
					return Option.Some<MetadataProperty> (new PublishedIdProperty (publishedId));
				case PublishedAttribute publishedAttribute:
					return Option.Some<MetadataProperty> (new PublishedAttributeProperty (publishedAttribute));
				case PublishedAssociationEnd associationEnd:
					// This is the mirror image of the test in MetadataNavigationProperty.Create,
					// so an association end becomes at most one of the two kinds; if its document
					// is not a PublishedODataService, neither accepts it.
					if (associationEnd.GetDocument() is PublishedODataService publishedODataService && ! publishedODataService.PublishAssociations) {
						return Option.Some<MetadataProperty> (new PublishedAssociationEndProperty (associationEnd));
					}

					return Option.None;
				default:
					return Option.None;
			}
		}
	}
}
