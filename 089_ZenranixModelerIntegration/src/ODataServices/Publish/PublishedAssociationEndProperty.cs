/*
 * Exposes an association end as a nullable Edm.String structural property, for services that do
 * not publish associations as navigation properties. It carries the association end's description
 * annotation and never reports an enumeration origin.
 */
using System;
using Zenranix.Common;
using Microsoft.OData.Edm;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	internal class PublishedAssociationEndProperty : MetadataProperty
	{
		private readonly PublishedAssociationEnd associationEnd;

		public PublishedAssociationEndProperty (PublishedAssociationEnd associationEnd)
		{
			this.associationEnd = associationEnd;
		}

		public override PublishedMember Element {
			get { return associationEnd; }
		}

		/// <summary>
		/// Null keeps this property out of both the filterable check and the non-filterable list in
		/// MetadataEntitySet. The inherited false flags mark it as not updatable and not
		/// insertable.
		/// </summary>
		public override bool? IsFilterable {
			get { return null; }
		}

		public override bool? IsSortable {
			get { return null; }
		}

		public override (Annotated<IEdmStructuralProperty> edmStructuralProperty, bool comesFromEnum) CreateEdmStructuralProperty(
			IEdmStructuredType declaringType,
			Func<Zenranix.Modeler.Enumerations.EnumerationIdentifier, IEdmEnumType> lookupEnumType
		)
		{
			var edmEdmDataType = EdmCoreModel.Instance.GetPrimitive (
				EdmPrimitiveTypeKind.String,
				isNullable: true
			);

			var edmProperty = Annotated<IEdmStructuralProperty>.WithDescription<IEdmStructuralProperty>(
				new EdmStructuralProperty (
					declaringType,
					associationEnd.ExposedName,
					edmEdmDataType
				),
				associationEnd
			);
			
			return (edmProperty, false);
		}
	}
}
