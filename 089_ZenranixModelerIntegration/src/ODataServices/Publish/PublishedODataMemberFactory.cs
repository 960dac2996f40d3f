/*
 * Builds candidate published members for an OData entity type that are not yet among its child
 * members: data attributes, an ID member and association ends, each created inside
 * UndoManager.JustDo against that entity type. The containing service's PublishAssociations flag
 * chooses between two association paths: link ends toward other entity types in the service, or a
 * single object-id end per association. Most lookups return lazy sequences, so members are only
 * created as the caller enumerates them. It also finds published association ends that lack a
 * counterpart on the associated entity type, and can add that counterpart there.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	/// <summary>
	/// Factory of members that can should be added, used for the publish members selector.
	/// </summary>
	public static class PublishedODataMemberFactory
	{
		/// <summary>
		/// Both parts are lazy, so no attribute or association end is created until the result is
		/// enumerated.
		/// </summary>
		public static IEnumerable<PublishedMember> GetDataMembersToAdd(this EntityType entityType)
		{
			var dataAttributesToAdd = GetDataAttributesToAdd(entityType);

			var associationsToAdd = GetAssociationEndsToAdd(entityType);
			return dataAttributesToAdd.Concat<PublishedMember>(associationsToAdd);
		}

		public static Option<PublishedId> GetSystemIdToAdd(this EntityType entityType)
		{
			var entity = entityType.Entity;
			// No ID is offered when the entity is missing, not persistable or a view entity.
			if(entity == null || !entity.Persistable || entity.IsViewEntity)
				return Option.None;

			if(entityType.Container.UseGeneralization && entity.HasGeneralization)
				return Option.None;

			// At most one PublishedId is kept per entity type; an existing one suppresses the
			// candidate.
			if(entityType.ChildMembers.OfType<PublishedId>().FirstOrDefault() != null)
				return Option.None;

			return UndoManager.JustDo(entityType, () => Option.Some(new PublishedId(entityType)
			{
				ExposedName = "ID"
			}));
		}

		public static IEnumerable<PublishedAttribute> GetDataAttributesToAdd(this EntityType entityType)
		{
			var entity = entityType.Entity;
			if(entity == null) return System.Linq.Enumerable.Empty<PublishedAttribute>();

			// An attribute qualifies when no existing PublishedAttribute has its identifier.
			// CanBeEmpty is forced to false for auto-number attributes even when AttrUtil allows
			// empty.
			return entity.GetAttributes().Where(attr => entityType.ChildMembers.OfType<PublishedAttribute>().All(a => a.AttributeId != attr.Identifier)).Select(attr => UndoManager.JustDo(entityType, () => new PublishedAttribute(entityType, attr.Identifier)
			{
				ExposedName = attr.Name,
				CanBeEmpty = AttrUtil.CanBeEmpty(attr) && !(attr.Type is AutoNumberAttributeType),
				EnumerationAsString = false
			}));
		}

		public static IEnumerable<PublishedAssociationEnd> GetAssociationEndsToAdd(this EntityType entityType)
		{
			var entity = entityType.Entity;
			if(entity == null) return System.Linq.Enumerable.Empty<PublishedAssociationEnd>();

			var service = entityType.FindContaining<PublishedODataService>();
			var alreadyPublished = entityType.ChildMembers.OfType<PublishedAssociationEnd>().ToList();

			// Associations whose source is an OqlViewAssociationSource are never offered.
			var possibleAssociations = entity.GetAssociations(true, direction: AssociationDirection.Both, allowedTypes: AllowedAssociationType.All).Where(assoc => !(assoc.Source is OqlViewAssociationSource));

			if(!service.PublishAssociations) return possibleAssociations.SelectMany(assoc => GetDataAssociationsWithObjectIds(assoc, alreadyPublished, entityType, service));

			return possibleAssociations.SelectMany(assoc => GetDataAssociationsWithLinks(assoc, alreadyPublished, entityType, service));
		}

		private static IEnumerable<PublishedAssociationEnd> GetDataAssociationsWithLinks(IAssociation association, IList<PublishedAssociationEnd> alreadyPublished, EntityType entityType, PublishedODataService service)
		{
			// An end counts as published only when both the association and the target entity
			// match, so one association can be published toward several entity types.
			bool IsNotPublished(EntityIdentifier otherEntityId) =>
				!alreadyPublished.Any(p => p.AssociationId == association.Identifier && p.EntityId == otherEntityId);

			// A self-reference yields an end pointing back at this entity type, which the loop
			// below excludes.
			if(association.IsSelfReference && IsNotPublished(entityType.EntityId))
			{
				yield return UndoManager.JustDo(entityType, () => PublishedAssociationEndFactory.Create(entityType, association.Identifier, entityType.EntityId, true));
			}
			var otherSide = association.OtherSide(entityType.Entity)!;
			foreach(var otherEntityType in service.EntityTypes.Where(other => other != entityType))
			{
				// Without generalization, any entity type whose entity specializes the other side
				// matches; for example, if the other side is Animal, entity types for Animal and
				// Dog both get candidates. With generalization, only the exact entity matches.
				var matchesOtherSide = !service.UseGeneralization
					? otherEntityType.Entity?.IsSpecializationOf(otherSide) ?? false
					: otherEntityType.EntityId == otherSide.Identifier;

				if(matchesOtherSide
				   && IsNotPublished(otherEntityType.EntityId)
				   && IsAllowedAssociationEnd(entityType, otherEntityType))
				{
					yield return UndoManager.JustDo(entityType, () => PublishedAssociationEndFactory.Create(entityType, association.Identifier, otherEntityType.EntityId, true));
				}
			}
		}

		private static IEnumerable<PublishedAssociationEnd> GetDataAssociationsWithObjectIds(IAssociation association, IEnumerable<PublishedAssociationEnd> alreadyPublished, EntityType entityType, PublishedODataService service)
		{
			var otherSide = association.OtherSide(entityType.Entity);

			// Requires every entity type that specializes the other side to have an entity set;
			// with no such entity types the check passes.
			var allOnSameServiceSide = service.EntityTypes.Where(d => d.Entity?.IsSpecializationOf(otherSide) ?? false).All(d => d.EntitySet != null);

			// Any existing end for this association blocks the candidate, whatever its target
			// entity.
			if(!alreadyPublished.Any(p => p.AssociationId == association.Identifier) && IsOne(association, entityType.Entity)
													  && allOnSameServiceSide)
			{
				yield return UndoManager.JustDo(entityType, () => PublishedAssociationEndFactory.Create(entityType, association.Identifier, otherSide!.Identifier, true));
			}
		}

		private static bool IsOne(IAssociation association, IEntity entity)
		{
			// True for reference associations that are owned by both sides or whose parent is the
			// given entity.
			return association.Type == AssociationType.Reference && (association.Owner == AssociationOwner.Both || entity.IsParentOf(association));
		}

		private static bool IsAllowedAssociationEnd(EntityType thisSide, EntityType associatedSide)
		{
			// Only allow associations between non-servicetypes OR a servicetype+non-servicetype
			return associatedSide.EntitySet != null || thisSide.EntitySet == null;
		}

		public static IEnumerable<PublishedAssociationEnd> MissingOtherSides(this EntityType entityType)
		{
			var entity = entityType.Entity;
			if(entity == null) yield break;

			// Gathers the ends from every entity type in the container so counterparts can be
			// searched.
			var otherSides = entityType.Container.EntityTypes.SelectMany(r => r.ChildMembers.OfType<PublishedAssociationEnd>()).ToList();

			foreach(var associationEnd in entityType.ChildMembers.OfType<PublishedAssociationEnd>())
			{
				// A counterpart is a different end of the same association that points back at
				// this entity type.
				var otherSideEnd = otherSides.FirstOrDefault(other =>
						other != associationEnd && other.AssociationId == associationEnd.AssociationId &&
						other.EntityId == entityType.EntityId);

				var association = associationEnd.Association;

				var associatedEntity = entityType.Container.EntityTypes.FirstOrDefault(e => e.EntityId == associationEnd.EntityId);

				if (otherSideEnd == null && association != null && associatedEntity != null)
				{
					// When associations are published, every unmatched end qualifies; otherwise
					// only ends whose other side passes IsOne.
					if(entityType.Container.PublishAssociations || IsOne(association, association.OtherSide(entity)!))
					{
						// Self-references and disallowed directions get no counterpart.
						if(association.IsSelfReference || !IsAllowedAssociationEnd(associatedEntity, entityType))
						{
							continue;
						}

						yield return associationEnd;
					}
				}
			}
		}

		public static void AddAssociationEndOnOtherSide(this EntityType entityType, PublishedAssociationEnd side)
		{
			// Nothing is added when no entity type in the container has the end's entity.
			var referencedEntityType = FindEntityTypeOf(side.EntityId, entityType.Container);
			if(referencedEntityType == null)
			{
				return;
			}
			
			var newSide = PublishedAssociationEndFactory.Create(referencedEntityType, side.Association?.Identifier, entityType.EntityId, true);
			referencedEntityType.ChildMembers.Add(newSide);
		}

		private static EntityType? FindEntityTypeOf(EntityIdentifier? entityId, PublishedODataService service)
		{
			return service.EntityTypes.FirstOrDefault(other => other.EntityId == entityId);
		}
	}
}
