/*
 * Builds a schema from a parsed EDMX model in a fixed order: entities, then associations from
 * navigation properties, then enumerations, then actions. Entities come first because the
 * associations look up converted entities. Actions receive the schema itself, so they are built
 * only once entities are in it. CreateAssociations reduces each partnered pair of navigation
 * properties to one property and decides which side is the parent. It finds entity sets and
 * converted entities through dictionaries in which the first entry wins on a duplicate key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData
{
	using AssociationNavigability = Zenranix.Modeler.Integration.DataContract.Schema.AssociationNavigability;

	internal static class EdmxToSchemaConverter
	{
		public static ISchema Convert(IEdmxModel edmxModel, bool enableNonCountableEntities)
		{
			Schema.Schema schema = new Schema.Schema
			{
				SupportsQuerySegment = edmxModel.SupportsQuerySegment,
				Documentation = edmxModel.Documentation
			};
			var entityTypes = edmxModel.EntityTypes.ToList();
			var entitySets = edmxModel.EntitySets().ToList();
			foreach (var entityType in entityTypes)
			{
				// ToEntities returns a list, so one entity type can add any number of entities,
				// including none.
				entityType.ToEntities(entitySets, enableNonCountableEntities).ForEach(schema.Entities.Add);
			}
			foreach (var association in CreateAssociations(entitySets, entityTypes, schema.Entities))
			{
				schema.Associations.Add(association);
			}
			foreach (var enumType in edmxModel.EnumTypes())
			{
				schema.Enumerations.Add(enumType.ToSchemaEnumeration());
			}
			foreach (var functionImport in edmxModel.ActionImports())
			{
				schema.Actions.Add(functionImport.ToAction(schema));
			}
			return schema;
		}

		static List<IAssociation> CreateAssociations(List<IEdmxEntitySet> entitySets, List<IEdmxEntityType> entityTypes, ICollection<IEntity> entities)
		{
			// Dropping partners makes a bidirectional relation produce one association instead of
			// two.
			var navigationProperties = RemovePartners(entityTypes.SelectMany(entityType => entityType.Properties.OfType<IEdmxNavigationProperty>()));
			// Entity sets are keyed by their element type's FullName, while converted entities are
			// keyed by entity.Name and looked up below with the EDMX type's Name.
			var entityTypeNameEntitySetMap = CreateDictionary(entitySets, entitySet => entitySet.ElementType.FullName);
			var entityTypeNameZenranixEntityMap = CreateDictionary(entities, entity => entity.Name);
			var associations = new List<IAssociation>();
			// Collects every association name handed out so far; it is passed to
			// NameUtil.UniqueName for each new association.
			var associationNames = new HashSet<string>();
			foreach (var navigationProperty in navigationProperties)
			{
				IEdmxEntitySet fromParentToChildEntitySet = entityTypeNameEntitySetMap.GetOrDefault(navigationProperty.DeclaringEntityType.FullName);
				IEdmxEntitySet toParentFromChildEntitySet = entityTypeNameEntitySetMap.GetOrDefault(navigationProperty.Target.FullName);
				var fromParentToChildEntity = entityTypeNameZenranixEntityMap.GetOrDefault(navigationProperty.DeclaringEntityType.Name);
				var toParentFromChildEntity = entityTypeNameZenranixEntityMap.GetOrDefault(navigationProperty.Target.Name);
				var (_namespace, associationName) = navigationProperty.QualifiedAssociationName;

				// Only many-to-many becomes a reference set; every other multiplicity becomes a
				// single reference.
				AssociationType associationType = navigationProperty.IsManyToMany() ? AssociationType.ReferenceSet : AssociationType.Reference;

				// Because && binds tighter, this reads ManyToOne || (ManyToMany && Partner ==
				// null); when true, the declaring type stays the parent. Example: Order.Customer
				// (many-to-one) gives parent Order, child Customer, with "Customer" as the parent
				// navigation property. Customer.Orders (one-to-many) gives false, so roles swap:
				// parent Order, child Customer again, and "Orders" becomes the child navigation
				// property.
				bool navigationPropertyIsTargetOfAssociation = navigationProperty.IsManyToOne() ||
				                                               navigationProperty.IsManyToMany() &&
				                                               navigationProperty.Partner == null;

				IEntity fromParentToChildZenranixEntity;
				IEntity toParentFromChildZenranixEntity;

				if (!navigationPropertyIsTargetOfAssociation)
				{
					fromParentToChildZenranixEntity = toParentFromChildEntity;
					toParentFromChildZenranixEntity = fromParentToChildEntity;
				}
				else
				{
					fromParentToChildZenranixEntity = fromParentToChildEntity;
					toParentFromChildZenranixEntity = toParentFromChildEntity;
				}

				IEdmxNavigationProperty fromParentToChildNavigationProp;
				IEdmxNavigationProperty toParentFromChildNavigationProp;

				if (!navigationPropertyIsTargetOfAssociation)
				{
					toParentFromChildNavigationProp = navigationProperty;
					fromParentToChildNavigationProp = navigationProperty.Partner;
				}
				else
				{
					toParentFromChildNavigationProp = navigationProperty.Partner;
					fromParentToChildNavigationProp = navigationProperty;
				}

				// Only a navigation property on the child side makes the association navigable
				// both ways; a lone many-to-one stays ParentToChild.
				AssociationNavigability associationNavigability =
					toParentFromChildNavigationProp == null ? AssociationNavigability.ParentToChild : AssociationNavigability.BothDirections;

				// One-to-one, and many-to-many reachable from both sides, are owned by both; an
				// unpartnered many-to-many keeps the default owner.
				AssociationOwner associationOwner = navigationProperty.IsOneToOne() ||
				                                    (navigationProperty.IsManyToMany() && associationNavigability == AssociationNavigability.BothDirections)
					? AssociationOwner.Both
					: AssociationOwner.Default;
				var associationUniqueName = NameUtil.UniqueName(associationName, associationNames);

				// An empty string marks a side that has no navigation property.
				string parentNavigationProperty = fromParentToChildNavigationProp?.Name ?? string.Empty;
				string childNavigationProperty = toParentFromChildNavigationProp?.Name ?? string.Empty;

				// The entity sets follow the same swap as the entities, so each set belongs to its
				// side's type; either can be null when that type has no set.
				IEdmxEntitySet parentEntitySet = navigationPropertyIsTargetOfAssociation
					? fromParentToChildEntitySet
					: toParentFromChildEntitySet;
				IEdmxEntitySet childEntitySet = navigationPropertyIsTargetOfAssociation
					? toParentFromChildEntitySet
					: fromParentToChildEntitySet;

				// Each flag asks the property on its own side, against that side's entity set; a
				// missing property gives false.
				bool updatableFromChild = toParentFromChildNavigationProp?.IsUpdatable(childEntitySet) ?? false;
				bool updatableFromParent = fromParentToChildNavigationProp?.IsUpdatable(parentEntitySet) ?? false;
				bool creatableFromChild = toParentFromChildNavigationProp?.IsInsertable(childEntitySet) ?? false;
				bool creatableFromParent = fromParentToChildNavigationProp?.IsInsertable(parentEntitySet) ?? false;

				PlatformSupport platformSupport = navigationProperty.IsSupported();
				// Adds InvalidAssociationOwner when the parent has an entity set but the child has
				// none, or when only the child has one and ownership is Both; when neither side
				// has a set, no reason is added.
				if (parentEntitySet != null && childEntitySet == null ||
				    parentEntitySet == null && childEntitySet != null && associationOwner == AssociationOwner.Both)
				{
					platformSupport = platformSupport.MergeWith(PlatformSupport.Create(Reason.InvalidAssociationOwner));
				}
				var association = new Association
				{
					Name = associationUniqueName,
					QualifiedName = _namespace + "." + associationUniqueName,
					Parent = fromParentToChildZenranixEntity,
					ParentNavigationProperty = parentNavigationProperty,
					Child = toParentFromChildZenranixEntity,
					ChildNavigationProperty = childNavigationProperty,
					Type = associationType,
					Owner = associationOwner,
					Navigability = associationNavigability,
					PlatformSupport = platformSupport,
					Documentation = navigationProperty.Documentation,
					UpdatableFromChild = updatableFromChild,
					UpdatableFromParent = updatableFromParent,
					CreatableFromChild = creatableFromChild,
					CreatableFromParent = creatableFromParent
				};
				associations.Add(association);
				// Recording the name after the association is created lets later duplicates of it
				// be renamed.
				associationNames.Add(associationUniqueName);
			}

			return associations;
		}

		/// <summary>
		/// Walks the values in reverse so that, for duplicate keys, the first value in the original
		/// order is written last and wins: [a1, a2] with one key writes a2, then a1, leaving a1.
		/// </summary>
		private static IDictionary<TKey, TValue> CreateDictionary<TKey, TValue>(
			IEnumerable<TValue> values,
			Func<TValue, TKey> keySelector)
		{
			var dictionary = new Dictionary<TKey, TValue>();
			foreach (var value in values.Reverse())
			{
				dictionary[keySelector(value)] = value;
			}
			return dictionary;
		}

		/// <summary>
		/// Works on a copy; for each remaining property, removes its partner (matched by Equals)
		/// from the list. When the partners point at each other, the earlier one in order is kept.
		/// Properties with no partner, or with a partner not in the list, stay.
		/// </summary>
		static IEnumerable<IEdmxNavigationProperty> RemovePartners(IEnumerable<IEdmxNavigationProperty> edmxNavigationProperties)
		{
			var properties = new List<IEdmxNavigationProperty>(edmxNavigationProperties);
			for (int i = 0; i < properties.Count; i++)
			{
				var currentNavProp = properties[i];
				var currentPartner = currentNavProp.Partner;
				if (currentPartner != null)
				{
					var partner = properties.Find((navigationProp) => navigationProp.Equals(currentPartner));
					if (partner != null)
					{
						properties.Remove(partner);
					}
				}
			}
			return properties;
		}

		/// <summary>
		/// A null key yields default instead of reaching TryGetValue, which throws for a null key
		/// on Dictionary.
		/// </summary>
		private static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
			=> key != null && dictionary.TryGetValue(key, out var value) ? value : default;
	}
}
