/*
 * Builds published entity types for an OData service, optionally paired with an entity set from
 * the injected entity set factory. Both Create overloads go through CreateWithoutEntitySet, which
 * fills the members from PublishedODataMemberFactory when the entity resolves and marks at most
 * one attribute as key. Key selection considers attributes that are supported for keys, unique and
 * cannot be empty, and it prefers one covered by its own single-attribute index.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    [Service]
    public class EntityTypeFactory : IEntityTypeFactory
    {
        private IEntitySetFactory _entitySetFactory;

        public EntityTypeFactory(IEntitySetFactory entitySetFactory)
        {
            this._entitySetFactory = entitySetFactory;
        }

        public EntityType CreateWithoutEntitySet(PublishedODataService container, EntityIdentifier entityId)
        {
            var entityType = new EntityType(container, entityId);

            // When the identifier does not resolve, the type is returned with no members.
            if (entityType.Entity != null)
            {
                entityType.ChildMembers.AddRange(GetAttributesAndAssociations(entityType));
            }

            return entityType;
        }

        public (EntityType, EntitySet) Create(PublishedODataService container, IEntity entity)
        {
            var entityType = this.CreateWithoutEntitySet(container, entity.Identifier);
            EntitySet entitySet = null;

            // An entity set is created only when the entity's generalization base is persistable;
            // otherwise the second tuple item is null.
            if (entity.GeneralizationBase.Persistable)
            {
                entitySet = _entitySetFactory.Create(entityType);
            }

            return (entityType, entitySet);
        }

        public (EntityType, EntitySet) Create(PublishedODataService container, IMicroflow microflow)
        {
            var entityType = this.CreateWithoutEntitySet(container, microflow.ReturnType.EntityId);
            // A type built from a microflow gets an entity set, created from that microflow, for
            // the entity the microflow returns.
            var entitySet = _entitySetFactory.Create(entityType, microflow);

            return (entityType, entitySet);
        }

        private static IEnumerable<PublishedMember> GetAttributesAndAssociations(EntityType entityType)
        {
            var result = PublishedODataMemberFactory.GetDataMembersToAdd(entityType).ToList();

            var attributes = result.OfType<PublishedAttribute>().ToList();
            // At most one attribute is flagged; when none qualifies, no key is set here.
            GetAttributeToAddInKey(attributes).Do(a => a.IsPartOfKey = true);

            return result;
        }

        internal static bool HasSingleUniqueIndex(PublishedAttribute publishedAttribute)
        {
            var attribute = publishedAttribute.Attribute;
            // Requires a resolved attribute that is unique and whose published form cannot be
            // empty.
            return attribute != null && attribute.IsUnique() && !publishedAttribute.CanBeEmpty;
        }

        internal static bool IsIndexed(PublishedAttribute publishedAttribute)
        {
            var attribute = publishedAttribute.Attribute;
            if (attribute == null) return false;

            // Counts as indexed only when some index of the attribute's entity yields this
            // attribute from SingleOrDefaultSafe on its attribute list.
            return attribute.Container.Indexes.Any(index => index.Attributes.SingleOrDefaultSafe() == publishedAttribute.Attribute);
        }

        internal static Option<PublishedAttribute> GetAttributeToAddInKey(IEnumerable<PublishedAttribute> attributesToAdd)
        {
            var allowedAttributes = attributesToAdd.Where(a => a.IsSupportedForKey && HasSingleUniqueIndex(a)).ToArray();

            // Example: with candidates A (not indexed) and B (indexed), B is picked; if neither is
            // indexed, A, the first in order, is picked; with no candidates the result is None.
            return Option.From(allowedAttributes.FirstOrDefault(IsIndexed) ??
                               allowedAttributes.FirstOrDefault());
        }
    }
}
