/*
 * Model object for one entity of a consumed OData service, tying a domain-model entity by
 * identifier to an entity set, a key, attribute children and navigation-property children, all
 * held in undo-aware fields. Check drives validation by calling IsConsistent with children
 * included. IsConsistent checks that the entity still resolves and was generated by the parent
 * service. It then checks that every association between two entities of this service is published
 * as a navigation property, and asks each child to check itself. Check further reports entity
 * attributes with no matching child and a missing or empty key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Integration
{
    [SelectableElement()]
    [ModelClass("Rest", "ODataEntity", SdkName = "Rest$ODataEntity")]
    public sealed class ODataEntity: DocumentObject<ConsumedODataService>, IDescribable, ICheckable, INamedDocumentObject, IHasUsages
    {
        public IEntity Entity
        {
            get => EntityId.Resolve(this);
            // A null entity gives a null identifier, which the EntityId setter rejects with
            // ArgumentNullException.
            set => EntityId = value?.Identifier;
        }

        public override string ToString()
        {
            return EntityId.ToString();
        }

        /// <summary>
        /// Yields the entity id first, then each navigation property's association id, with nulls
        /// dropped.
        /// </summary>
        public IEnumerable<Identifier> OwnedIdentifiers => ((IEnumerable<Identifier>)navigationProperties.Select(n => n.AssociationId)).Prepend(EntityId).WhereNotNull();

        public string GetDescription(bool includeName, bool lower, bool includeContainer = false)
        {
            // Example: includeName true, lower false and Name "Customer" give "Entity 'Customer'".
            var result = lower ? "entity" : "Entity";
            result += includeName ? " '" + Name + "'" : string.Empty;
            return result;
        }

        /// <summary>
        /// The type alone, or the type with the name for an instance, as GetDescription words it.
        /// </summary>
        public LocalizableString GetCustomDescription(DescriptionType descriptionType)
        {
            // DescriptionType.Type gives just "Entity"; any other kind adds the quoted name.
            return (LocalizableString)GetDescription(descriptionType != DescriptionType.Type, false);
        }

        public bool IsConsistent(bool includingChildren = false, IList<ProblemDescription> messages = null)
        {
            bool isOk = true;
            // Each failed check sets isOk to false but carries on, so every problem is collected
            // into messages in a single pass.
            if (EntityId != null && Entity == null)
            {
                messages?.Add(ProblemDescriptions.CE6559__ENTITY_NO_LONGER_EXISTS(EntityId.ToString()));
                isOk = false;
            }

            var containerId = Container.Identifier;
            // The resolved entity must record this service document as its remote source.
            if (Entity != null && Entity.RemoteSourceDocumentId != containerId)
            {
                messages?.Add(ProblemDescriptions.CE6577__ENTITY_WAS_NOT_GENERATED_BY_SERVICE(Entity.ToString(), containerId.ToString()));
                isOk = false;
            }

            // Skipped when the entity does not resolve. &= keeps isOk false once any association
            // fails.
            Entity?.GetAssociations(true).ForEach(assoc => isOk &= this.IsAssociationConsistent(assoc, messages));

            if (includingChildren)
            {
                isOk &= AreChildrenConsistent(messages);
            }

            return isOk;
        }

        private bool IsAssociationConsistent(IAssociation assoc, IList<ProblemDescription> messages)
        {
            // Only associations whose parent and child both come from this service are checked.
            // Such an association must be the Association of one of this entity's navigation
            // properties, otherwise CE6104 is reported, naming the service.
            if (assoc.Parent.RemoteSourceDocumentId == Container.Identifier)
            {
                if (assoc.ChildEntity?.RemoteSourceDocumentId == this.Container.Identifier
                    && NavigationProperties.All(navProp => navProp.Association != assoc))
                {
                    messages?.Add(ProblemDescriptions.CE6104__INVALID_ASSOCIATION_NOT_PUBLISHED_BY_SERVICE(Container.ToString()));
                    return false;
                }
            }

            return true;
        }

        private bool AreChildrenConsistent(IList<ProblemDescription> messages)
        {
            bool isOk = true;
            foreach (var attribute in Attributes)
            {
                // &= rather than && ensures every child runs its check and adds its messages even
                // after an earlier failure.
                isOk &= attribute.IsConsistent(messages);
            }

            foreach (var navigationProperty in NavigationProperties)
            {
                isOk &= navigationProperty.IsConsistent(messages);
            }

            return isOk;
        }

        public void Check(IProblems problems)
        {
            // Consistency messages are attached at the service container, whereas the attribute
            // and key errors below are attached to this entity.
            var messages = new List<ProblemDescription>();
            if (!IsConsistent(true, messages))
            {
                foreach (var problemDescription in messages)
                {
                    problems.AddError(problemDescription).At(Container);
                }
            }

            if (Entity != null)
            {
                // Reports one error for each entity attribute that no ODataAttribute child
                // references by identifier.
                foreach (var attribute in Entity.GetAttributes(true, true))
                {
                    if (!Attributes.Any(attr => attr.AttributeId == attribute.Identifier))
                    {
                        problems.AddError(ProblemDescriptions.CE6730__ATTRIBUTE_IS_NOT_PART_OF_ENTITY_IN_SERVICE(attribute.Identifier.ToString())).At(this);
                    }
                }
            }

            // A missing key object and a key with no parts produce the same error.
            if (Key == null || !Key.Parts.Any())
            {
                problems.AddError(ProblemDescriptions.CE6010__KEY_CANNOT_BE_EMPTY).At(this);
            }
        }

        [ModelProperty("KeyNames", SdkName = "keyNames", Retention = RetentionType.Deleted)]
        public IList<string> OldKeyNames { get; } = new List<string>();

        public ODataEntity(ConsumedODataService container) : base(container)
        {
            _name = new UndoAware<string>(this, DEFAULT_NAME);
            _entityId = new UndoAware<EntityIdentifier>(this);
            _entitySet = new UndoAware<string>(this, DEFAULT_ENTITY_SET);
            _key = new UndoAware<ODataKey>(this);
            // The child lists are bound to this object the same way the single-value fields are.
            navigationProperties = new UndoAwareList<ODataNavigationProperty>(this);
            attributes = new UndoAwareList<ODataAttribute>(this);
        }

        [ModelProperty("Name", SdkName = "name")]
        public string Name
        {
            get => _name.Value;
            set => _name.Value = value;
        }

        [ModelProperty("Entity", SdkName = "entity")]
        public EntityIdentifier EntityId
        {
            get => _entityId.Value;
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _entityId.Value = value;
            }
        }

        [ModelProperty("EntitySet", SdkName = "entitySet")]
        public string EntitySet
        {
            get => _entitySet.Value;
            set => _entitySet.Value = value;
        }

        [ModelProperty("Key", SdkName = "key", IsPublic = true, Optional = true)]
        public ODataKey Key
        {
            get => _key.Value;
            set
            {
                // Assigning a key also makes this entity its container; assigning null just clears
                // the field.
                _key.Value = value;
                if (value != null)
                {
                    value.Container = this;
                }
            }
        }

        [ModelProperty("NavigationProperties", SdkName = "navigationProperties")]
        public IList<ODataNavigationProperty> NavigationProperties => navigationProperties;

        [ModelProperty("Attributes", SdkName = "attributes")]
        public IList<ODataAttribute> Attributes => attributes;

        public void CollectUsages(AddUsageCallback usages)
        {
            usages(this, EntityId, "Entity");
        }

        public const string DEFAULT_NAME = "";
        public const string DEFAULT_ENTITY_SET = "";

        private readonly UndoAware<string> _name;
        private readonly UndoAware<EntityIdentifier> _entityId;
        private readonly UndoAware<string> _entitySet;
        private readonly UndoAware<ODataKey> _key;
        private readonly UndoAwareList<ODataNavigationProperty> navigationProperties;
        private readonly UndoAwareList<ODataAttribute> attributes;
    }
}
