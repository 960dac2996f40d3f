using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.JsonSchema;
using Zenranix.Modeler.Integration.Rest;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration;
using Microsoft.OpenApi.Models;


namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Association exposed under an exposed entity. EntityId names the entity on the other side,
    /// seen from the container's entity.
    /// </summary>
    [ModelClass("MessageDefinitions", "ExposedAssociation", SdkName = "MessageDefinitions$ExposedAssociation")]
    public sealed class ExposedAssociation : ExposedEntityBase
    {
        #region Private fields
        private readonly UndoAware<AssociationIdentifier> _associationId;
        #endregion Private fields

        /// <summary>
        /// Creates a new exposed association. NOTE that we need the EntityIdentifier to construct
        /// so we cannot use IIdentifier.
        /// </summary>
        /// <remarks>
        /// Cannot be removed without breaking our backward compatibility with v 4.8 because is
        /// still called when we load such a model.
        /// </remarks>
        public ExposedAssociation(ExposedEntityBase container, IAssociation association)
            : this(
                container, // Our parent
                association.OtherSide(container.Entity).Identifier, // The instance side
                association.Identifier)
        {
            // Path is set last because it is built from AssociationId and the container's path.
            OriginalName = DefaultOriginalName;
            ElementType = ElementType.Object;
            MinOccurs = 0;
            // Multiplicity is taken from the container entity's side of the association.
            MaxOccurs = AssociationUtil.IsMany(association, container.Entity) ? -1 : 1;
            Nillable = true;
            ExposedItemName = DefaultExternalItemName;
            ExposedName = DefaultExternalName;
            Path = CreatePath();
        }

        #region Public properties
        public override string DisplayName => AssociationId?.ToString() ?? "";

        /// <summary>
        /// Both the association and the exposed entity must resolve.
        /// </summary>
        public override bool ReferenceExists => Association != null && Entity != null;

        public override string Type => OtherSide?.FullName;

        /// <summary>
        /// The entity on the instance side of the association.
        /// </summary>
        private IEntity? OtherSide
        {
            get
            {
                // avoid a null reference exception - it is possible that the entity doesn't exist anymore.
                if (ExposedEntityBase.Entity == null)
                {
                    return null;
                }

                return Association?.OtherSide(ExposedEntityBase.Entity);
            }
        }

        public IAssociation Association => AssociationId.Resolve(this);
        #region Overrides of ExposedMember

        /// <summary>
        /// The default external name for this exposed item. Default external name depends on the type
        /// of exposed item. Its name might vary after updating exposed messages.
        /// </summary>
        public override string DefaultExternalName
        {
            get
            {
                // Only earlier siblings count, so the first of two same-named associations keeps
                // the plain name and later ones are made unique against it, ignoring case.
                var existingNames = PreviousSiblings.Select(s => s.ExposedName).ToList();
                var siblingUniqueName = IsMany ? OtherSide?.Name.Pluralize() : OtherSide?.Name;
                // Falls back to the original name when the other side can't be resolved. For
                // example, a many side to "Order" gives "Orders".
                var defaultName = siblingUniqueName ?? OriginalNamePluralWhenMany;

                return defaultName.GetUniqueNameIgnoreCase(existingNames);
            }
        }

        private string OriginalNamePluralWhenMany => IsMany ? OriginalName.Pluralize() : OriginalName;

        /// <summary>
        /// The default name for a item inside a collection. OData spec portability rule number one: if a
        /// nested complex property is a collection, the item elements of the collection MUST be named by
        /// that collection's name in singular form.
        /// </summary>
        public override string DefaultExternalItemName => IsMany ? OtherSide?.Name : string.Empty;

        /// <summary>
        /// For an exposed association, this is only true if the exposed association is directly contained by the exposed entity its own type.
        /// </summary>
        public override bool BelongsToContainer
        {
            get
            {
                // Without a containing exposed entity there is nothing to check against.
                if (ExposedEntityBase == null)
                {
                    return true;
                }
                if (Container is ExposedEntityBase ceb)
                {
                    // An unresolved container entity counts as belonging. Otherwise it must be one
                    // of the two ends or a specialization of one, since a specialization inherits
                    // the association.
                    return ceb.Entity == null
                        || ceb.Entity.IsSpecializationOf(Association?.ChildEntity)
                        || ceb.Entity.IsSpecializationOf(Association?.Parent);
                }

                return true;
            }
        }

        public override JSchema JSchema(JsonSchemaVersion version) => this.GenerateJSchema(version);
        public override OpenApiSchema OpenApiSchema => OpenApiSchemaBuilder.AssociationSchema(this);

        /// <summary>
        /// Checks if this exposed association element is correct according to the proper exposed entity/association
        /// element and all child elements are consistent.
        ///
        /// See IExposedMember.IsConsistent for more information.
        /// </summary>
        public override bool IsConsistent(IList<ProblemDescription> messages = null)
        {
            bool result = true;

            // The checks below dereference Association, so a missing one ends the check at once.
            if (Association == null)
            {
                messages?.Add(ProblemDescriptions.CE6567__ASSOCIATION_NO_LONGER_EXISTS(AssociationId.FullName));
                return false;
            }

            if (!BelongsToContainer)
            {
                //Domain:
                //CE0238 Consistency error: Entity '{0}' no longer has association '{1}'
                messages?.Add(ProblemDescriptions.CE6568__ENTITY_NO_LONGER_PART_OF_ASSOCIATION(ExposedEntityBase.EntityId.FullName, AssociationId.Name));
                return false;
            }

            // From here on, failures are collected rather than returned, so all remaining problems
            // are reported together.
            if (EntityId != OtherSide?.Identifier)
            {
                messages?.Add(ProblemDescriptions.CE6569__ASSOCIATION_USED_TO_REFER_TO(AssociationId.Name, EntityId.ToString()));
                result = false;
            }

            // creating a copy of the path to prevent altering the actual path
            string lastStepName = Path.RemoveLastStep().LastStep.QualifiedElementName.Name;
            if (AssociationId.Name != lastStepName)
            {
                //Domain:
                //CE0239 Consistency error: Association '{0}' has previously been called '{1}'
                messages?.Add(ProblemDescriptions.CE6570__ASSOCIATION_PREVIOUSLY_CALLED(AssociationId.Name, lastStepName));
                result = false;
            }

            if (EntityId?.Name != OriginalName)
            {
                messages?.Add(ProblemDescriptions.CE6560__ENTITY_WAS_PREVIOUSLY_CALLED(EntityId?.Name, OriginalName));
                result = false;
            }

            // Check if the occurrence is still valid after the association has changed.
            if (ExposedEntityBase.Entity != null && AssociationUtil.IsMany(Association, ExposedEntityBase.Entity) != IsMany)
            {
                messages?.Add(ProblemDescriptions.CE6571__OCCURRENCE_HAS_CHANGED(AssociationId.FullName));
                result = false;
            }

            // && short-circuits, so children are neither checked nor reported when this
            // association already failed.
            return result && AreChildrenConsistent(messages);
        }

        public override LegacyElementNode? LegacyCreateElementNode(bool isImport)
        {
            // There is no such node anymore.
            return null;
        }

        public override Element? CreateElement(IElement container)
        {
            return Association != null ? AssociationElementFactory.Create(container, this, Entity) : null;
        }

        public override bool Compare(IElement otherDataMember)
        {
            // Equality is by association identifier only, whatever the container.
            return otherDataMember is ExposedAssociation cd && cd.AssociationId == AssociationId;
        }

        /// <summary>
        ///  Refresh the exposed member
        /// </summary>
        public override void Refresh()
        {
            // The old plural name must be captured before OriginalName is reassigned below,
            // because ExposedName is compared against it.
            string multipleName = OriginalNamePluralWhenMany;

            if (ExposedEntityBase.Entity != null && Association != null)
            {
                MaxOccurs = AssociationUtil.IsMany(Association, ExposedEntityBase.Entity) ? -1 : 1;
            }

            if (OtherSide != null)
            {
                // EntityId follows the association to its current other side.
                EntityId = OtherSide.Identifier;
            }

            // The item name is reset only while it is empty or still the original name. A
            // customized name is kept.
            if (ExposedItemName == OriginalName || String.IsNullOrEmpty(ExposedItemName))
            {
                ExposedItemName = DefaultExternalItemName;
            }

            // ExposedName is reset only while it still equals the previous default. A renamed one
            // is kept.
            if (ExposedName == multipleName)
            {
                ExposedName = DefaultExternalName;
            }

            OriginalName = DefaultOriginalName;
            Path = CreatePath();

            RefreshChildren();
        }

        public override IElementPath CreatePath()
        {
            // Container path Customer, association "Customer_Order" and default original "Order"
            // give Customer/Customer_Order/Order. Without an ExposedMember container, the path
            // starts empty.
            return ((Container as ExposedMember)?.CreatePath() ?? new ElementPath())
                .AddNameStep(AssociationId.Name)
                .AddNameStep(DefaultOriginalName);
        }
        #endregion Overrides of ExposedMember

        /// <exception cref="ArgumentNullException"><paramref name="entityId"/> is <see langword="null"/>.</exception>
        public ExposedAssociation(IDocumentObject container, [NotNull] EntityIdentifier entityId, [NotNull] AssociationIdentifier associationId) : base(container, entityId)
        {
            // The base constructor has already received entityId when this check runs.
            if (entityId is null) throw new ArgumentNullException(nameof(entityId));
            if (associationId is null) throw new ArgumentNullException(nameof(associationId));

            _associationId = new UndoAware<AssociationIdentifier>(this, associationId, false);
        }

        /// <summary>
        /// Constructor for serialization and de-serialization.
        /// </summary>
        [UsedImplicitly]
        private ExposedAssociation(IDocumentObject container) : this(container, EntityIdentifier.FromString("Dummy.Entity"), AssociationIdentifier.FromString("Dummy.Association"))
        {
        }
        #endregion Public properties

        #region Storage
        /// <summary>
        /// Gets or sets the association used by this exposed association object.
        /// </summary>
        [ModelProperty("Association", RetentionType.Weak, SdkName = "association")]
        public AssociationIdentifier AssociationId
        {
            get => _associationId.Value;
            set
            {
                // The identifier can never be null. Changes go through the UndoAware wrapper.
                if (value is null) throw new ArgumentNullException(nameof(value));
                _associationId.Value = value;
            }
        }

        public override void CollectUsages(AddUsageCallback addUsage)
        {
            // Parent is not collected here since base collects usages of Entity.

            base.CollectUsages(addUsage);

            // The association is reported in addition to the entity usages the base collects.
            addUsage(this, AssociationId, "Association");
        }
        #endregion Storage
    }
}
