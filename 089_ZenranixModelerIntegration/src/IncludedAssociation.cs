/*
 * Models one association that a remote query also fetches, as seen from an entity: it stores the
 * association reference and which end (parent or child) is being followed. Other facts are derived
 * from the resolved association each time they are read: the entity on the far end, whether the
 * result is a list, ownership and the OData navigation property. The class also implements the
 * container interface it lives in, with its Entity being the far end. So nested included
 * associations form a tree, and each level is validated against the entity reached by the level
 * above it. Problems holds all validation, and Check reports each of them as an error.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("Microflows", "IncludedAssociation", SdkName = "Microflows$IncludedAssociation")]
    public sealed class IncludedAssociation : DocumentObject<IHasIncludedAssociations>, IHasIncludedAssociations, IUndoManagerProvider, IHelpPageNameProvider, IHasUsages
    {
        /// <summary>
        /// Default for IsParent.
        /// </summary>
        public const bool DEFAULT_IS_PARENT = false;

        /// <summary>
        /// Undo-aware storage for the association reference, so changes go through the undo system.
        /// </summary>
        private readonly UndoAware<AssociationIdentifier> _associationId;
        private readonly UndoAware<bool> _isParent;

        /// <summary>
        /// Child associations followed from OtherSide; their container is this object, whose Entity
        /// is OtherSide.
        /// </summary>
        private readonly UndoAwareList<IncludedAssociation> includedAssociations;

        public IncludedAssociation(IHasIncludedAssociations container, AssociationIdentifier associationId, bool isParent) : base(container) {
            _associationId = new UndoAware<AssociationIdentifier>(this, associationId);
            _isParent = new UndoAware<bool>(this, isParent);

            this.includedAssociations = new UndoAwareList<IncludedAssociation>(this);
        }

        /// <summary>
        /// Null when AssociationId does not resolve from this object.
        /// </summary>
        [CanBeNull]
        public IAssociation Association => IdentifierUtil.Resolve(this.AssociationId, this);

        /// <summary>
        /// Nested included associations treat the far end as their starting entity, so each tree
        /// level moves one hop further.
        /// </summary>
        IEntity IHasIncludedAssociations.Entity => this.OtherSide;

        /// <summary>
        /// Following from the parent end reaches the child entity, otherwise the parent; null when
        /// the association is unresolved.
        /// </summary>
        [CanBeNull]
        public IEntity OtherSide => this.IsParent ? this.Association?.ChildEntity : this.Association?.Parent;

        private EntityIdentifier GetOtherSideId() {
            return this.OtherSide?.Identifier;
        }

        /// <summary>
        /// The parent end always counts as owner; the child end does only when the association is
        /// owned by both sides; an unresolved association on the child end gives false.
        /// </summary>
        private bool GetIsOwner() {
            return this.IsParent || this.Association?.Owner == AssociationOwner.Both;
        }

        /// <summary>
        /// Only associations whose source is an OData remote association have a navigation
        /// property; all others give null.
        /// </summary>
        private string GetNavigationProperty() {
            var source = this.Association?.Source as ODataRemoteAssociationSource;
            if (source == null) {
                return null;
            }

            return this.IsParent ? source.RemoteParentNavigationProperty : source.RemoteChildNavigationProperty;
        }

        private bool GetIsListRuntime()
        {
            return this.IsList;
        }

        /// <summary>
        /// Parent end: a list only for a ReferenceSet. Child end: a list unless the association is
        /// a Reference owned by both. So a child-end Reference with another owner is a list,
        /// because many children may point at one parent. If the association is unresolved, the
        /// null-propagating comparisons are false, so the parent end gives false and the child end
        /// gives true.
        /// </summary>
        public bool IsList
        {
            get
            {
                return this.IsParent ? this.Association?.Type == AssociationType.ReferenceSet : !(this.Association?.Type == AssociationType.Reference && this.Association?.Owner == AssociationOwner.Both);
            }
        }

        [ModelProperty("Association", RetentionType.StoreAndCopy, SdkName = "association")]
        public AssociationIdentifier AssociationId
        {
            get
            {
                return this._associationId.Value;
            }
            set
            {
                // Null is rejected here; only the SDK constructor puts a null reference into the
                // field, by setting it directly.
                if ((object)value == null)
                {
                    throw new ArgumentNullException(nameof (value));
                }

                this._associationId.Value = value;
            }
        }

        [ModelProperty("IsParent", RetentionType.StoreAndCopy, SdkName = "isParent")]
        public bool IsParent
        {
            get
            {
                return this._isParent.Value;
            }
            set
            {
                this._isParent.Value = value;
            }
        }

        /// <summary>
        /// The Type description is a fixed label; any other description type names the association.
        /// </summary>
        public LocalizableString GetCustomDescription(DescriptionType descriptionType) {
            return descriptionType == DescriptionType.Type ? (LocalizableString)"Included association" : Localizations.I18n("Included association '{0}'", this.AssociationId);
        }

        /// <summary>
        /// Every problem description becomes an error located at this object.
        /// </summary>
        public void Check(IProblems problems) {
            foreach (var problem in this.Problems) {
                problems.AddError(problem).At(this);
            }
        }

        public IEnumerable<ProblemDescription> Problems {
            get {
                // Nothing can be judged until the container's entity, the association and the far
                // end all resolve, so an unresolved reference yields no problems here.
                if (this.Container.Entity == null || this.Association == null || this.OtherSide == null) {
                    yield break;
                }
            
                // The container's entity must really sit on the end being followed; the parent and
                // child checks are mutually exclusive because IsParent picks one.
                if (this.IsParent && !this.Container.Entity.IsParentOf(this.Association, true)) {
                    yield return ProblemDescriptions.CE2979__CANNOT_INCLUDE_THIS_ASSOCIATION_BECAUSE_ENTITY_NOT_PARENT_ASSOCIATION(this.Container.Entity.Identifier.ToString(), this.AssociationId.ToString());
                }
            
                if (!this.IsParent && !this.Container.Entity.IsChildOf(this.Association, true)) {
                    yield return ProblemDescriptions.CE8598__CANNOT_INCLUDE_THIS_ASSOCIATION_BECAUSE_ENTITY_NOT_CHILD_ASSOCIATION(this.Container.Entity.Identifier.ToString(), this.AssociationId.ToString());
                }

                // The chain reports only the first failure: the container's entity not
                // OData-backed, then the far end not OData-backed, then both OData-backed but from
                // different consumed services.
                if (this.Container.Entity.Source is not IODataEntitySource containerOdataEntitySource) {
                    yield return ProblemDescriptions.CE3791__CANNOT_INCLUDE_THIS_ASSOCIATION_BECAUSE_ENTITY_NOT_EXTERNAL_ODATA_ENTITY(this.Container.Entity.Identifier.ToString());
                }
                else if (this.OtherSide.Source is not IODataEntitySource otherSideOdataEntitySource) {
                    yield return ProblemDescriptions.CE3791__CANNOT_INCLUDE_THIS_ASSOCIATION_BECAUSE_ENTITY_NOT_EXTERNAL_ODATA_ENTITY(this.OtherSide.Identifier.ToString());
                }
                else if (containerOdataEntitySource.SourceDocumentId != otherSideOdataEntitySource.SourceDocumentId) {
                    yield return ProblemDescriptions.CE3075__CANNOT_INCLUDE_THIS_ASSOCIATION_BECAUSE_ENTITY_ENTITY_ORIGINATE_FROM_DIFFERENT_ODATA_SERVICES(this.Container.Entity.Identifier.ToString(), this.OtherSide.Identifier.ToString());
                }
            
                // Following from the child end also needs the association to be navigable in both
                // directions; this is checked apart from the chain above, so several problems can
                // be yielded together.
                if (!this.IsParent && this.Association.Capabilities.Navigability != Navigability.BothDirections) {
                    yield return ProblemDescriptions.CE1690__CANNOT_INCLUDE_THIS_ASSOCIATION_BECAUSE_ASSOCIATION_NOT_NAVIGABLE_FROM_CHILD_SIDE(this.AssociationId.ToString());
                }
            }
        }

        /// <summary>
        ///     Do not use, for ModelSDK only
        /// </summary>
        [ExcludeFromCodeCoverage]
        public IncludedAssociation(IHasIncludedAssociations container) : base(container)
        {
            // SDK-only path: the association reference starts as null and IsParent as false, to be
            // filled in later.
            this._associationId = new UndoAware<AssociationIdentifier>(this, null);
            this._isParent = new UndoAware<bool>(this, false);

            this.includedAssociations = new UndoAwareList<IncludedAssociation>(this);
        }

        [ModelProperty("IncludedAssociations", RetentionType.StoreAndCopy, SdkName = "includedAssociations")]
        public IList<IncludedAssociation> IncludedAssociations
        {
            get
            {
                return this.includedAssociations;
            }
        }

        /// <summary>
        /// Computed on every read from the current association and never stored; the same holds for
        /// the other private model properties below.
        /// </summary>
        [ModelProperty("NavigationProperty", RetentionType.Delete, SdkName = "navigationProperty")]
        private string NavigationProperty
        {
            get
            {
                return this.GetNavigationProperty();
            }
        }

        /// <summary>
        /// Exposed to the model as IsList, with the same value as the public IsList property.
        /// </summary>
        [ModelProperty("IsList", RetentionType.Delete, SdkName = "isList")]
        private bool IsListRuntime
        {
            get
            {
                return this.GetIsListRuntime();
            }
        }

        [ModelProperty("IsOwner", RetentionType.Delete, SdkName = "isOwner")]
        private bool IsOwner
        {
            get
            {
                return this.GetIsOwner();
            }
        }

        [ModelProperty("OtherSide", RetentionType.Delete, SdkName = "otherSide")]
        private EntityIdentifier OtherSideId
        {
            get
            {
                return this.GetOtherSideId();
            }
        }

        /// <summary>
        /// Reports the referenced association as a usage named "Association".
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage) {
            addUsage.Invoke(this, this.AssociationId, "Association");
        }
    }
}
