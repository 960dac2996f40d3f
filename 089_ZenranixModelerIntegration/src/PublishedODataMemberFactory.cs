/*
 * Works out which data members a published OData data entity still lacks, and builds them: an
 * optional system id key, one attribute per entity attribute not yet exposed, and associations.
 * Each finder returns nothing when the data entity has no entity. Associations are built one of
 * two ways, chosen by the containing service's PublishAssociations flag: links toward other
 * resources in the same service, or object-id references owned on this side. MissingOtherSides and
 * AddDataAssociationOnOtherSide keep both ends of a published association matched across the
 * service's resources.
 */
using MoreLinq;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public static class PublishedODataMemberFactory
    {
        [Pure]
        public static IEnumerable<DataMember> GetDataMembersToAdd(this IDataEntity dataEntity)
        {
            // The optional system id becomes a sequence of zero or one element, cast to DataMember
            // so that it comes ahead of the attributes and associations. The attribute and
            // association queries are deferred, so their per-item checks against ChildMembers run
            // when the result is enumerated, not when this is called.
            return GetSystemIdToAdd(dataEntity).AsEnumerable().Cast<DataMember>()
                .Concat(GetDataAttributesToAdd(dataEntity))
                .Concat(GetDataAssociationsToAdd(dataEntity));
        }

        /// <summary>
        /// Returns at most one system id, and none when the entity is missing, when the service
        /// uses generalization and the entity has one, or when a system id member already exists.
        /// </summary>
        public static Option<SystemIdDataAttribute> GetSystemIdToAdd(this IDataEntity dataEntity)
        {
            var entity = dataEntity.Entity;
            if (entity == null)
            {
                return Option.None;
            }

            var resource = dataEntity.FindContaining<PublishedODataService>();
            if (resource.UseGeneralization && entity.HasGeneralization)
            {
                return Option.None;
            }

            if (dataEntity.ChildMembers.OfType<ISystemIdDataAttribute>().FirstOrDefault() != null)
            {
                return Option.None;
            }

            // The new id is always a non-nillable key bound to the data entity's own entity id.
            return Option.From(new SystemIdDataAttribute(dataEntity, dataEntity.EntityId)
            {
                IsKey = true,
                IsNillable = false
            });
        }

        /// <summary>
        /// Skips any attribute whose identifier already equals a child member's DataMemberId, so
        /// repeated calls offer only attributes that are still new. Nillability follows whether the
        /// attribute's data type can be empty.
        /// </summary>
        public static IEnumerable<DataAttribute> GetDataAttributesToAdd(this IDataEntity dataEntity)
        {
            var entity = dataEntity.Entity;
            if (entity == null)
            {
                return Enumerable.Empty<DataAttribute>();
            }

            return entity.GetAttributes(true, true, true)
                .Where(attr => dataEntity.ChildMembers.All(dataMember => dataMember.DataMemberId != attr.Identifier))
                .Select(attr => dataEntity.JustDo(() => new DataAttribute(dataEntity)
                {
                    AttributeId = attr.Identifier,
                    ExposedName = attr.Name,
                    IsNillable = attr.Type.GetDataType().CanBeEmpty
                }));
        }

        public static IEnumerable<DataAssociation> GetDataAssociationsToAdd(this IDataEntity dataEntity)
        {
            var entity = dataEntity.Entity;
            if (entity == null)
            {
                return Enumerable.Empty<DataAssociation>();
            }

            // The service lookup and the snapshot of already published associations are taken
            // once, before the lazy per-association expansion below.
            var publishedService = dataEntity.FindContaining<PublishedODataService>();
            var alreadyPublished = dataEntity.ChildMembers.OfType<DataAssociation>().ToList();

            var associations = entity.GetAssociations(true, AssociationDirection.Both,
                AllowedAssociationType.All, true);
            return publishedService.PublishAssociations
                ? associations.SelectMany(assoc => GetDataAssociationsWithLinks(assoc, alreadyPublished, dataEntity, publishedService))
                : associations.SelectMany(assoc => GetDataAssociationsWithObjectIds(assoc, alreadyPublished, dataEntity));
        }

        /// <summary>
        /// A self-reference yields at most one association, pointing back at this entity, and only
        /// if none with this association id and entity id is published yet. Otherwise one
        /// association is produced for each other resource whose entity matches the far side. With
        /// generalization on, the entity id must equal the far side exactly; with it off,
        /// specializations match. Example: far side Animal, resources for Dog and Cat, both
        /// specializations of Animal, generalization off: two associations are yielded, one
        /// targeting each.
        /// </summary>
        private static IEnumerable<DataAssociation> GetDataAssociationsWithLinks(IAssociation association, IList<DataAssociation> alreadyPublished, IDataEntityBase dataEntity, PublishedODataService service)
        {
            if (association.IsSelfReference)
            {
                if (!alreadyPublished.Any(p => p.AssociationId == association.Identifier && p.EntityId == dataEntity.EntityId))
                {
                    yield return dataEntity.JustDo(() => DataAssociationFactory.Create(dataEntity, association.Identifier, dataEntity.EntityId, true));
                }

                yield break;
            }

            var otherSide = association.OtherSide(dataEntity.Entity);
            var otherDataEntities = service.Resources.Select(r => r.DataEntity).Where(d => d != dataEntity);
            foreach (DataEntity otherDataEntity in otherDataEntities)
            {
                if ((service.UseGeneralization ? otherDataEntity.EntityId == otherSide.Identifier : otherDataEntity.Entity.IsSpecializationOf(otherSide)) && // typed to a specialisation of the other side.
                    !alreadyPublished.Any(p => p.AssociationId == association.Identifier && p.EntityId == otherDataEntity.EntityId))
                {
                    yield return dataEntity.JustDo(() => DataAssociationFactory.Create(dataEntity, association.Identifier, otherDataEntity.EntityId, true));
                }
            }
        }

        /// <summary>
        /// Yields at most one association. It yields none once any published member carries this
        /// association id, whatever its target, and none unless IsOne holds for this entity. The
        /// target is the far side's entity id.
        /// </summary>
        private static IEnumerable<DataAssociation> GetDataAssociationsWithObjectIds(IAssociation association, IEnumerable<DataAssociation> alreadyPublished, IDataEntityBase dataEntity)
        {
            var otherSide = association.OtherSide(dataEntity.Entity);
            if (!alreadyPublished.Any(p => p.AssociationId == association.Identifier) && IsOne(association, dataEntity.Entity))
            {
                yield return dataEntity.JustDo(() => DataAssociationFactory.Create(dataEntity, association.Identifier, otherSide.Identifier, true));
            }
        }

        /// <summary>
        /// True for a reference owned by both ends, or owned by this entity as parent.
        /// </summary>
        private static bool IsOne(IAssociation association, IEntity entity) => association.Type == AssociationType.Reference && (association.Owner == AssociationOwner.Both || association.Parent == entity);

        /// <summary>
        /// Returns missing otherside dataassociations.
        /// For example: a resource for entity child has assocation parent and they've been published
        /// then resources for entity parent should have association parent set as well.
        /// </summary>
        public static IEnumerable<DataAssociation> MissingOtherSides(this PublishedODataResource resource)
        {
            var entity = resource.DataEntity.Entity;
            if (entity == null)
            {
                yield break;
            }

            // Collects the data associations of every resource in the service, this one included,
            // so a counterpart can be searched for across all of them.
            var otherSides = resource.ContainerService.Resources.SelectMany(r => r.DataEntity.ChildMembers.OfType<DataAssociation>()).ToList();
            foreach (var dataAssociation in resource.DataEntity.ChildMembers.OfType<DataAssociation>())
            {
                // A counterpart is a different data association with the same association id whose
                // target is this resource's entity.
                var otherSide = otherSides.FirstOrDefault(other => other != dataAssociation && other.AssociationId == dataAssociation.AssociationId && other.EntityId == resource.DataEntity.EntityId);
                var association = dataAssociation.Association;
                if (otherSide == null && association != null)
                {
                    // Without PublishAssociations, a counterpart is expected only when IsOne holds
                    // from the far side's entity. Self-references are never reported.
                    if (resource.ContainerService.PublishAssociations || IsOne(association, association.OtherSide(entity)))
                    {
                        if (!association.IsSelfReference)
                        {
                            yield return dataAssociation;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds, on the resource that publishes side's target entity, an association pointing back
        /// at this resource's entity. If no resource in the service publishes that entity, nothing
        /// changes. It does not look for an existing counterpart; MissingOtherSides is what finds
        /// the associations that lack one.
        /// </summary>
        public static void AddDataAssociationOnOtherSide(this PublishedODataResource resource, DataAssociation side)
        {
            var otherEnd = FindResourceOf(side.EntityId, resource.ContainerService);
            if (otherEnd == null)
            {
                return;
            }

            var side2 = DataAssociationFactory.Create(otherEnd.DataEntity, side.Association.Identifier, resource.DataEntity.EntityId, true);
            otherEnd.DataEntity.ChildMembers.Add(side2);
        }

        /// <summary>
        /// Returns the first resource whose data entity targets the given entity, or null. When
        /// several resources publish the same entity, the earliest one in the list wins.
        /// </summary>
        private static PublishedODataResource FindResourceOf(EntityIdentifier entityId, PublishedODataService service)
        {
            return service.Resources.FirstOrDefault(other => other.DataEntity.EntityId == entityId);
        }
    }
}
