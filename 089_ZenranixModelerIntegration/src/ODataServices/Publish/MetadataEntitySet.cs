/*
 * Builds the EDM entity set for a published entity set, together with the Capabilities vocabulary
 * annotations that tell clients what they may do with it: insert, update, delete, filter, sort,
 * top, skip, count and search. The restrictions are derived from the paired MetadataEntityType's
 * structural and navigation properties, read through private getters that are re-evaluated each
 * time they are enumerated. Search is always reported as unsupported.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Vocabularies;
using Microsoft.OData.Edm.Vocabularies.Community.V1;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	internal class MetadataEntitySet
	{
		private readonly EntitySet entitySet;
		private readonly MetadataEntityType entityType;

		public MetadataEntitySet (EntitySet entitySet, MetadataEntityType entityType)
		{
			this.entitySet = entitySet;
			this.entityType = entityType;
		}

		/// <summary>
		/// Identifies the entity behind this set, letting a caller pair it with the matching entity
		/// type.
		/// </summary>
		public Zenranix.Modeler.DomainModels.EntityIdentifier EntityId {
			get { return entitySet.EntityType.EntityId; }
		}

		public Annotated<EdmEntitySet> CreateEdmEntitySet (
			IEdmEntityContainer container,
			IEdmEntityType elementType
		)
		{
			var edmEntitySet = new EdmEntitySet (
				container,
				entitySet.ExposedName,
				elementType
			);

			// The annotations form a deferred sequence, so the getters below run when it is
			// enumerated. Order: insert restrictions (plus no deep insert when insertable),
			// update, delete, filter, sort, top, skip, count, search. The delete restriction
			// receives every navigation property name.
			var annotations = InsertRestrictions(edmEntitySet)
				.Append (
					CapabilitiesVocabulary.UpdateRestrictions (
						edmEntitySet,
						entitySet.Updatable,
						NonUpdatableProperties,
						NonUpdatableNavigationProperties
					)
				)
				.Append(
					CapabilitiesVocabulary.DeleteRestrictions(
						edmEntitySet,
						entitySet.Deletable,
						AllNavigationProperties
					)
				)
				.Append(
					CapabilitiesVocabulary.FilterRestrictions(
						edmEntitySet,
						Filterable,
						NonFilterableProperties
					)
				)
				.Append(
					CapabilitiesVocabulary.SortRestrictions(
						edmEntitySet,
						Sortable,
						NonSortableProperties
					)
				)
				.Append(
					CapabilitiesVocabulary.TopSupported(
						edmEntitySet,
						entitySet.QueryOptions.TopSupported
					)
				)
				.Append(
					CapabilitiesVocabulary.SkipSupported(
						edmEntitySet,
						entitySet.QueryOptions.SkipSupported
					)
				)
				.Append(
					CapabilitiesVocabulary.Countable(
						edmEntitySet,
						entitySet.QueryOptions.Countable
					)
				)
				.Append(
					CapabilitiesVocabulary.Searchable(
						edmEntitySet,
						value: false
					)
				);

			return new Annotated<EdmEntitySet> (edmEntitySet, annotations);
		}

		private IEnumerable<string> NonUpdatableProperties
		{
			get {
				return entityType
					.MetadataProperties
					.Where (property => ! property.IsUpdatable)
					.Select (v => v.Element.ExposedName);
			}
		}

		private IEnumerable<string> NonInsertableProperties
		{
			get {
				return entityType
					.MetadataProperties
					.Where (property => ! property.IsInsertable)
					.Select (v => v.Element.ExposedName);
			}
		}

		/// <summary>
		/// True as soon as one property is explicitly filterable; properties whose IsFilterable is
		/// null count for neither this check nor the non-filterable list. Example: values {true,
		/// null, false} give Filterable true and list only the false one.
		/// </summary>
		private bool Filterable
		{
			get
			{
				return entityType
					.MetadataProperties
					.Any(p => p.IsFilterable == true);
			}
		}

		/// <summary>
		/// Only an explicit false is listed; null-valued properties are left out.
		/// </summary>
		private IEnumerable<string> NonFilterableProperties
		{
			get
			{
				return entityType
					.MetadataProperties
					.Where(property => property.IsFilterable == false)
					.Select (v => v.Element.ExposedName);
			}
		}

		/// <summary>
		/// Same rule as Filterable: one explicit true makes the set sortable, and null counts for
		/// nothing.
		/// </summary>
		private bool Sortable
		{
			get
			{
				return entityType
					.MetadataProperties
					.Any(p => p.IsSortable == true);
			}
		}

		private IEnumerable<string> NonSortableProperties
		{
			get {
				return entityType
					.MetadataProperties
					.Where (property => property.IsSortable == false)
					.Select (v => v.Element.ExposedName);
			}
		}

		private IEnumerable<string> AllNavigationProperties
		{
			get
			{
				return entityType
					.MetadataNavigationProperties
					.Select (d => d.ExposedName);
			}
		}

		/// <summary>
		/// Used by both the update and the insert restrictions.
		/// </summary>
		private IEnumerable<string> NonUpdatableNavigationProperties
		{
			get
			{
				return entityType
					.MetadataNavigationProperties
					.Where (property => ! property.IsUpdatable)
					.Select (d => d.ExposedName);
			}
		}

		/// <summary>
		/// A property is listed only if it is both updatable and required, so a required property
		/// that cannot be written is omitted. Base defaults make both flags false unless a subclass
		/// overrides them.
		/// </summary>
		private IEnumerable<string> RequiredProperties {
			get {
				return entityType
					.MetadataProperties
					.Where (property => property.IsUpdatable && property.IsRequired)
					.Select (v => v.Element.ExposedName);
			}
		}

		/// <summary>
		/// Iterator method, so its body runs only when the annotation sequence is enumerated.
		/// </summary>
		private IEnumerable<IEdmVocabularyAnnotation> InsertRestrictions (IEdmEntitySet edmEntitySet)
		{
			yield return CapabilitiesVocabulary.InsertRestrictions(
				edmEntitySet,
				entitySet.Insertable,
				NonInsertableProperties,
				NonUpdatableNavigationProperties,
				RequiredProperties
			);

			// A no-deep-insert annotation is emitted only when inserts are allowed at all.
			if (entitySet.Insertable) {
				yield return CapabilitiesVocabulary.NoDeepInsertSupport(
					edmEntitySet
				);
			}
		}
	}
}
