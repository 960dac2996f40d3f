/*
 * Wraps a published entity type and builds its EDM entity type. The constructor splits the child
 * members once into structural properties and navigation properties. Every member is offered to
 * both factories, and for association ends the service's publish-associations flag decides which
 * factory accepts it. CreateEdmEntityType adds the structural properties and keys, and also
 * reports whether any property's type came from an enumeration through lookupEnumType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Vocabularies;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	internal class MetadataEntityType
	{
		private readonly EntityType entityType;

		public MetadataEntityType (EntityType entityType)
		{
			this.entityType = entityType;

			// ToList fixes both lists, so MetadataEntitySet's repeated getters reuse them instead
			// of re-running the Create factories.
			MetadataProperties = entityType.ChildMembers
				.Select(MetadataProperty.Create)
				.Where (v => v.HasValue)
				.Select (v => v.Value)
				.ToList ();

			MetadataNavigationProperties = entityType.ChildMembers
				.Select(MetadataNavigationProperty.Create)
				.Where (v => v.HasValue)
				.Select (v => v.Value)
				.ToList ();
		}

		public Zenranix.Modeler.DomainModels.EntityIdentifier EntityId {
			get { return entityType.EntityId; }
		}
		public IEnumerable<MetadataProperty> MetadataProperties { get; }
		public IEnumerable<MetadataNavigationProperty> MetadataNavigationProperties { get; }

		public (Annotated<IEdmEntityType> edmEntityType, bool comesFromEnum) CreateEdmEntityType(
			Func<Zenranix.Modeler.Enumerations.EnumerationIdentifier, IEdmEnumType> lookupEnumType
		)
		{
			var edmEntityType = new EdmEntityType (
				entityType.Container.NamespaceName,
				entityType.ExposedName
			);

			var comesEnumFromEnum = false;
			// The annotation list starts with the entity's description annotations, followed by
			// each property's annotations in turn.
			var edmAnnotations = entityType.CreateDescriptionAnnotations(edmEntityType).ToList();

			// Properties are added in child-member order, and key properties join the key in that
			// same order.
			foreach (var property in MetadataProperties) {
				var (edmStructuralProperty, propertyComesEnumFromEnum) = property.CreateEdmStructuralProperty(
					edmEntityType,
					lookupEnumType
				);
				
				// The OR accumulates, so a single enumeration-typed property makes the whole
				// result true.
				comesEnumFromEnum |= propertyComesEnumFromEnum;

				edmEntityType.AddProperty (
					edmStructuralProperty.Value
				);

				if (property.IsKey) {
					edmEntityType.AddKeys(edmStructuralProperty.Value);
				}

				edmAnnotations.AddRange(edmStructuralProperty.Annotations);
			}

			return (new Annotated<IEdmEntityType>(edmEntityType, edmAnnotations), comesEnumFromEnum);
		}
	}
}
