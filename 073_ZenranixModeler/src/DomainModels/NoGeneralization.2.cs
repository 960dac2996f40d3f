/*
 * Supplies the generalization-dependent behavior of an entity whose GeneralizationId is always
 * null; undo-tracked flags decide whether it is persistable and which system members it gets. The
 * system attributes changedDate, createdDate and MxObjectVersion are created lazily, once, and
 * cached. The owner and changedBy associations, whose other end is resolved from
 * SystemModule.UserId, are created lazily on first enumeration. The Collect methods return only
 * these system members, and only when includeSystem is set.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "NoGeneralization", SdkName = "DomainModels$NoGeneralization", IndependentProperties = true)]
    public sealed class NoGeneralization : GeneralizationBase
    {
        public override bool Persistable
        {
            // These overrides just expose the stored flags, which the public Storage properties
            // can change.
            get { return PersistableStorage; }
        }

        public override bool HasCreatedDate
        {
            get { return HasCreatedDateStorage; }
        }

        public override bool HasChangedDate
        {
            get { return HasChangedDateStorage; }
        }

        public override bool HasOwner
        {
            get { return HasOwnerStorage; }
        }

        public override bool HasChangedBy
        {
            get { return HasChangedByStorage; }
        }

        public override EntityIdentifier GeneralizationId
        {
            get { return null; }
        }

        private Attr changedDateAttr;
        private Attr createdDateAttr;
        /// <summary>
        /// Cached system members, filled lazily by EnsureSystemAttrsCreated and
        /// GetSystemAssociations. They stay null until first needed.
        /// </summary>
        private Attr optimisticLockVersion;
        private CrossAssociation changedByAssoc;
        private CrossAssociation ownerAssoc;

        public const bool DEFAULT_HAS_CHANGED_DATE = false;
        public const bool DEFAULT_HAS_CREATED_DATE = false;
        public const bool DEFAULT_HAS_OWNER = false;
        public const bool DEFAULT_HAS_CHANGED_BY = false;
        public const bool DEFAULT_PERSISTABLE = true;

        public override void CollectAttributes(bool includeInherited, bool includeSystem, HashSet<IEntity> beenThere, List<IAttr> result)
        {
            // includeInherited has no effect here. With includeSystem false, nothing is added to
            // result.
            if (includeSystem)
            {
                CollectSystemAttributes(beenThere, result);
            }
        }

        public override void CollectAssociations(bool includeInherited, AssociationDirection direction, AllowedAssociationType allowedTypes, bool includeSystem, HashSet<IEntity> beenThere, List<IAssociation> result)
        {
            if (includeSystem)
            {
                CollectSystemAssociations(direction, allowedTypes, beenThere, result);
            }
        }

        protected internal override void CollectSystemAssociations(AssociationDirection direction, AllowedAssociationType allowedTypes, HashSet<IEntity> beenThere, List<IAssociation> result)
        {
            foreach (AbstractAssociation a in GetSystemAssociations())
            {
                // An association counts as reversed when this entity is not its parent and its
                // owner is Default. Direct skips reversed ones, Reversed skips the others, and any
                // other direction keeps both.
                bool reversed = a.Parent != Container && a.Owner == AssociationOwner.Default;
                if (reversed && direction == AssociationDirection.Direct)
                    continue;
                else if (!reversed && direction == AssociationDirection.Reversed)
                    continue;
                // Reference associations need the Reference flag, and every other type is checked
                // against ReferenceSet.
                if (allowedTypes.HasFlag(a.Type == AssociationType.Reference ? AllowedAssociationType.Reference : AllowedAssociationType.ReferenceSet))
                    result.Add(a);
            }
        }

        protected internal override void CollectSystemAttributes(HashSet<IEntity> beenThere, List<IAttr> result)
        {
            EnsureSystemAttrsCreated();
            // Result order is changedDate, createdDate, then MxObjectVersion, each added only when
            // its flag or setting allows.
            if (HasChangedDate)
                result.Add(changedDateAttr);
            if (HasCreatedDate)
                result.Add(createdDateAttr);
            // The lock version attribute also needs the project-level optimistic locking setting,
            // which is read on every call.
            if (Persistable && GetProject().Settings.RuntimeSettings.EnableDataStorageOptimisticLocking)
                result.Add(optimisticLockVersion);
        }

        private void EnsureSystemAttrsCreated()
        {
            // changedDateAttr stands in for all three because they are created together. They are
            // built even when the flags are off, and the flags only decide what callers see.
            if (changedDateAttr == null)
            {
                changedDateAttr = new Attr(Container, "changedDate", new DateTimeAttributeType());
                createdDateAttr = new Attr(Container, "createdDate", new DateTimeAttributeType());
                optimisticLockVersion = new Attr(Container, "MxObjectVersion", new LongAttributeType());
            }
        }

        private IEnumerable<AbstractAssociation> GetSystemAssociations()
        {
            IDomainModel domainModel = GetProject().MySystemModule.DomainModel;
            // Because this is an iterator, nothing runs until the caller enumerates. Both
            // associations are then built, whatever the flags, and reused afterwards.
            if (ownerAssoc == null)
                ownerAssoc = new CrossAssociation(domainModel, System.Guid.Empty, "owner", Container, SystemModule.UserId.Resolve(this), AssociationType.Reference, AssociationOwner.Default, DeletingBehavior.DeleteMeButKeepReferences, DeletingBehavior.DeleteMeButKeepReferences, "");
            if (changedByAssoc == null)
                changedByAssoc = new CrossAssociation(domainModel, System.Guid.Empty, "changedBy", Container, SystemModule.UserId.Resolve(this), AssociationType.Reference, AssociationOwner.Default, DeletingBehavior.DeleteMeButKeepReferences, DeletingBehavior.DeleteMeButKeepReferences, "");
            // Callers get owner before changedBy, each only when its flag is set.
            if (HasOwner)
                yield return ownerAssoc;
            if (HasChangedBy)
                yield return changedByAssoc;
        }

        public Attr GetCreatedDateAttr()
        {
            EnsureSystemAttrsCreated();
            // Returns null when the flag is off, even though the cached attribute exists.
            return HasCreatedDate ? createdDateAttr : null;
        }

        public Attr GetChangedDateAttr()
        {
            EnsureSystemAttrsCreated();
            return HasChangedDate ? changedDateAttr : null;
        }

        internal EntityKey GetKey()
        {
            // Takes the container source's key and points its Container at this object. With no
            // source, or no key, the result is null.
            var key = Container.Source?.GetKey();
            if (key != null)
                key.Container = this;
            return key;
        }

        public NoGeneralization(IEntity container)
            : base(container)
        {
            // New entities default to persistable, with no system attributes or associations.
            _hasChangedDate = new Utility.UndoAware<bool>(this, DEFAULT_HAS_CHANGED_DATE);
            _hasCreatedDate = new Utility.UndoAware<bool>(this, DEFAULT_HAS_CREATED_DATE);
            _hasOwner = new Utility.UndoAware<bool>(this, DEFAULT_HAS_OWNER);
            _hasChangedBy = new Utility.UndoAware<bool>(this, DEFAULT_HAS_CHANGED_BY);
            _persistable = new Utility.UndoAware<bool>(this, DEFAULT_PERSISTABLE);
        }

        /// <summary>
        /// Persistable also gates MxObjectVersion in CollectSystemAttributes.
        /// </summary>
        [ModelProperty("Persistable", RetentionType.Get, SdkName = "persistable", IsPublic = true)]
        public bool PersistableStorage
        {
            get { return _persistable.Value; }
            set { _persistable.Value = value; }
        }
        private readonly Utility.UndoAware<bool> _persistable;

        [ModelProperty("HasChangedDateAttr", RetentionType.Get, SdkName = "hasChangedDate", IsPublic = true)]
        public bool HasChangedDateStorage
        {
            get { return _hasChangedDate.Value; }
            set { _hasChangedDate.Value = value; }
        }
        private readonly Utility.UndoAware<bool> _hasChangedDate;

        [ModelProperty("HasCreatedDateAttr", RetentionType.Get, SdkName = "hasCreatedDate", IsPublic = true)]
        public bool HasCreatedDateStorage
        {
            get { return _hasCreatedDate.Value; }
            set { _hasCreatedDate.Value = value; }
        }
        private readonly Utility.UndoAware<bool> _hasCreatedDate;

        [ModelProperty("HasOwnerAttr", RetentionType.Get, SdkName = "hasOwner", IsPublic = true)]
        public bool HasOwnerStorage
        {
            get { return _hasOwner.Value; }
            set { _hasOwner.Value = value; }
        }
        private readonly Utility.UndoAware<bool> _hasOwner;

        [ModelProperty("HasChangedByAttr", RetentionType.Get, SdkName = "hasChangedBy", IsPublic = true)]
        public bool HasChangedByStorage
        {
            get { return _hasChangedBy.Value; }
            set { _hasChangedBy.Value = value; }
        }
        private readonly Utility.UndoAware<bool> _hasChangedBy;

        /// <summary>
        /// Computed by GetKey on every read; this property has no setter.
        /// </summary>
        [ModelProperty("Key", RetentionType.Write, SdkName = "key")]
        EntityKey Key
        {
            get { return GetKey(); }
        }
    }
}
