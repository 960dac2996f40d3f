using System;
using System.Collections.Generic;
using System.Diagnostics;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.JsonSchema;
using Zenranix.Modeler.Integration.Rest;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration;
using Microsoft.OpenApi.Models;


namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Top-level exposed entity. It is a collection by default and is the root that associations
    /// and attributes are nested under.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay, nq}")]
    [ModelClass("MessageDefinitions", "ExposedEntity", SdkName = "MessageDefinitions$ExposedEntity")]
    public sealed class ExposedEntity : ExposedEntityBase
    {
        /// <summary>
        /// Constructor of the exposed entity use this constructor for all future references to an entity
        /// </summary>
        public ExposedEntity(IDocumentObject container, IEntity entity)
            : this(container, entity.Identifier)
        {
            OriginalName = entity.Name;
            ElementType = ElementType.Object;
            MinOccurs = 0;
            // Exposed as an optional, unbounded collection.
            MaxOccurs = -1;
            Nillable = true;
            ExposedItemName = DefaultExternalItemName;
            ExposedName = DefaultExternalName;
            // A single step holding the entity name. Nested associations add their own steps after
            // it.
            Path = new ElementPath().AddNameStep(entity.Name);
        }

        public override string DisplayName => EntityId.Name;

        public override bool ReferenceExists => Entity != null;

        /// <summary>
        /// This is always true as EntityId is fixed during construction.
        /// </summary>
        public override bool BelongsToContainer => true;

        public override string Type => EntityId.FullName;

        #region IExposedEntity overload

        /// <summary>
        /// Checks if this exposed entity element is correct according to the proper entity element
        /// and all child elements are consistent.
        ///
        /// See IExposedMember.IsConsistent for more information.
        /// </summary>
        public override bool IsConsistent(IList<ProblemDescription> messages = null)
        {
            bool result = true;

            // No early return here, so a missing entity and a renamed entity can both be reported.
            if (Entity == null)
            {
                //Domain:
                //CE0219 Consistency error: Entity '{0}' no longer exists
                messages?.Add(ProblemDescriptions.CE6559__ENTITY_NO_LONGER_EXISTS(EntityId.Name));
                result = false;
            }

            if (EntityId.Name != OriginalName)
            {
                //Domain:
                //CE0220 Consistency error: Entity '{0}' has previously been called '{1}'
                messages?.Add(ProblemDescriptions.CE6560__ENTITY_WAS_PREVIOUSLY_CALLED(EntityId.FullName, OriginalName));
                result = false;
            }

            // Check complete structure
            return result && AreChildrenConsistent(messages);
        }

        public override LegacyElementNode? LegacyCreateElementNode(bool isImport)
        {
            return LegacyCreateElementNode();
        }

        /// <summary>
        /// Creates the legacy element node for this exposed entity.
        /// </summary>
        public LegacyExposedEntityNode? LegacyCreateElementNode()
        {
            return new LegacyExposedEntityNode(this);
        }

        public override Element? CreateElement(IElement container)
        {
            // No element for an entity that no longer resolves, and the factory skips such
            // members.
            return Entity != null ? EntityElementFactory.Create(container, this) : null;
        }

        public override bool Compare(IElement otherDataMember)
        {
            // Equality is by entity identifier only.
            return otherDataMember is ExposedEntity cd && cd.EntityId == EntityId;
        }

        /// <summary>
        ///  Refresh the exposed member
        /// </summary>
        public override void Refresh()
        {
            // The item name is reset only if it was left at the original name.
            if (ExposedItemName == OriginalName)
            {
                ExposedItemName = DefaultExternalItemName;
            }

            // The default exposed name is the plural of the original. For example, with
            // OriginalName "Customer", "Customers" is reset but "Clients" is kept.
            if (ExposedName == OriginalName.Pluralize())
            {
                ExposedName = DefaultExternalName;
            }

            // Must follow the comparisons above, which use the old OriginalName.
            OriginalName = DefaultOriginalName;
            Path = CreatePath();

            RefreshChildren();
        }

        #endregion

        /// <exception cref="ArgumentNullException"><paramref name="entityId"/> is <see langword="null"/>.</exception>
        public ExposedEntity(IDocumentObject container, [NotNull] EntityIdentifier entityId) : base(container, entityId)
        {
            if (entityId is null) throw new ArgumentNullException(nameof(entityId));
        }

        /// <summary>
        /// Constructor for serialization and de-serialization.
        /// </summary>
        [UsedImplicitly]
        private ExposedEntity(IDocumentObject container) : this(container, EntityIdentifier.FromString("Dummy.Entity"))
        {
        }
    }
}
