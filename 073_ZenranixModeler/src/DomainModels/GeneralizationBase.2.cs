/*
 * Abstract base for what an entity holds in its generalization slot: a Generalization when it
 * specializes another entity, or a NoGeneralization. Subclasses supply the persistence and
 * system-attribute flags, the parent identifier and the collect methods. The base resolves the
 * parent entity and republishes the computed values as read-only runtime model properties.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "MaybeGeneralization", SdkName = "DomainModels$GeneralizationBase")]
    public abstract class GeneralizationBase : DocumentObject<IEntity>
    {
        /// <summary>
        /// Each concrete kind answers these flags; Generalization reads them from the end of its
        /// chain.
        /// </summary>
        public abstract bool Persistable { get; }
        public abstract bool HasCreatedDate { get; }
        public abstract bool HasChangedDate { get; }
        public abstract bool HasOwner { get; }
        public abstract bool HasChangedBy { get; }

        public abstract EntityIdentifier GeneralizationId { get; }

        /// <summary>
        /// The collect methods append into result and share beenThere across the chain. The
        /// system-only variants are protected internal, so a Generalization can call them on its
        /// parent's base.
        /// </summary>
        public abstract void CollectAttributes(bool includeInherited, bool includeSystem, HashSet<IEntity> beenThere, List<IAttr> result);
        public abstract void CollectAssociations(bool includeInherited, AssociationDirection direction, AllowedAssociationType allowedTypes, bool includeSystem, HashSet<IEntity> beenThere, List<IAssociation> result);
        protected internal abstract void CollectSystemAssociations(AssociationDirection direction, AllowedAssociationType allowedTypes, HashSet<IEntity> beenThere, List<IAssociation> result);
        protected internal abstract void CollectSystemAttributes(HashSet<IEntity> beenThere, List<IAttr> attrs);

        /// <summary>
        /// Resolved from GeneralizationId on every read. It may be null when the identifier does
        /// not resolve.
        /// </summary>
        public IEntity Generalization
        {
            get { return IdentifierUtil.Resolve(GeneralizationId, this); }
        }

        #region runtime properties/methods

        /// <summary>
        /// Each runtime property is private and forwards through a getter method to the abstract
        /// member, so the model exposes the effective value without storing it.
        /// </summary>
        [ModelProperty("Persistable", RetentionType.RuntimeProperty, SdkName = "persistableRuntime")]
        private bool PersistableRuntime { get { return GetPersistableRuntime(); } }
        private bool GetPersistableRuntime() { return Persistable; }

        [ModelProperty("HasCreatedDateAttr", RetentionType.RuntimeProperty, SdkName = "hasCreatedDateRuntime")]
        private bool HasCreatedDateRuntime { get { return GetHasCreatedDateRuntime(); } }
        private bool GetHasCreatedDateRuntime() { return HasCreatedDate; }

        [ModelProperty("HasChangedDateAttr", RetentionType.RuntimeProperty, SdkName = "hasChangedDateRuntime")]
        private bool HasChangedDateRuntime { get { return GetHasChangedDateRuntime(); } }
        private bool GetHasChangedDateRuntime() { return HasChangedDate; }

        [ModelProperty("HasOwnerAttr", RetentionType.RuntimeProperty, SdkName = "hasOwnerRuntime")]
        private bool HasOwnerRuntime { get { return GetHasOwnerRuntime(); } }
        private bool GetHasOwnerRuntime() { return HasOwner; }

        [ModelProperty("HasChangedByAttr", RetentionType.RuntimeProperty, SdkName = "hasChangedByRuntime")]
        private bool HasChangedByRuntime { get { return GetHasChangedByRuntime(); } }
        private bool GetHasChangedByRuntime() { return HasChangedBy; }

        /// <summary>
        /// Exposes the parent identifier under the same "Generalization" name as the stored
        /// property in Generalization, but as a runtime value.
        /// </summary>
        [ModelProperty("Generalization", RetentionType.RuntimeProperty, SdkName = "generalizationRuntime")]
        private EntityIdentifier GeneralizationRuntimeId { get { return GetGeneralizationRuntimeId(); } }
        private EntityIdentifier GetGeneralizationRuntimeId() { return GeneralizationId; }
        #endregion

        protected GeneralizationBase(IEntity container) : base(container) {}
    }
}
