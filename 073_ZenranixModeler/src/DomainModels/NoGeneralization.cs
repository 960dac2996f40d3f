/*
 * Represents an entity with no parent. It stores five undo-aware flags: persistable starts true
 * and the other four start false. The changed-date, created-date and lock-version attributes are
 * created lazily, as are the owner and changed-by associations to the system module's user entity.
 * Collection calls add these members only when the matching flags and settings allow. The entity
 * key comes from the entity's source and is re-parented under this object.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "NoGeneralization", SdkName = "DomainModels$NoGeneralization", IndependentProperties = true)]
	public sealed class NoGeneralization : GeneralizationBase
	{
		/// <summary>
		/// Assigned lazily by EnsureSystemAttrsCreated on first use, so these are null until an
		/// attribute is first collected or requested.
		/// </summary>
		[NotNull] private Attr changedDateAttr;
		[NotNull] private Attr createdDateAttr;
		[NotNull] private Attr optimisticLockVersion;

		/// <summary>
		/// Assigned lazily in GetSystemAssociations the first time it is enumerated.
		/// </summary>
		[NotNull] private CrossAssociation changedByAssoc;
		[NotNull] private CrossAssociation ownerAssoc;

		public const bool DEFAULT_HAS_CHANGED_DATE = false;
		public const bool DEFAULT_HAS_CREATED_DATE = false;
		public const bool DEFAULT_HAS_OWNER = false;
		public const bool DEFAULT_HAS_CHANGED_BY = false;
		public const bool DEFAULT_PERSISTABLE = true;

		#region Undo lists
		/// <summary>
		/// Keeping the flags in undo-aware holders lets each flag change take part in undo.
		/// </summary>
		[NotNull] private readonly UndoAware<bool> _hasChangedDate ;
		[NotNull] private readonly UndoAware<bool> _hasCreatedDate ;
		[NotNull] private readonly UndoAware<bool> _hasOwner ;
		[NotNull] private readonly UndoAware<bool> _hasChangedBy ;
		[NotNull] private readonly UndoAware<bool> _persistable ;
		#endregion

		[ModelProperty("HasChangedDateAttr", RetentionType.SendIfNull, SdkName = "hasChangedDate", IsPublic = true)]
		public bool HasChangedDateStorage
		{
			get => _hasChangedDate.Value;
			set => _hasChangedDate.Value = value;
		}

		[ModelProperty("HasCreatedDateAttr", RetentionType.SendIfNull, SdkName = "hasCreatedDate", IsPublic = true)]
		public bool HasCreatedDateStorage
		{
			get => _hasCreatedDate.Value;
			set => _hasCreatedDate.Value = value;
		}

		[ModelProperty("HasOwnerAttr", RetentionType.SendIfNull, SdkName = "hasOwner", IsPublic = true)]
		public bool HasOwnerStorage
		{
			get => _hasOwner.Value;
			set => _hasOwner.Value = value;
		}

		[ModelProperty("HasChangedByAttr", RetentionType.SendIfNull, SdkName = "hasChangedBy", IsPublic = true)]
		public bool HasChangedByStorage
		{
			get => _hasChangedBy.Value;
			set => _hasChangedBy.Value = value;
		}

		[ModelProperty("Persistable", RetentionType.SendIfNull, SdkName = "persistable", IsPublic = true)]
		public bool PersistableStorage
		{
			get => _persistable.Value;
			set => _persistable.Value = value;
		}

		public override bool Persistable => PersistableStorage;

		public override bool HasCreatedDate => HasCreatedDateStorage;

		public override bool HasChangedDate => HasChangedDateStorage;

		public override bool HasOwner => HasOwnerStorage;

		public override bool HasChangedBy => HasChangedByStorage;

		public override EntityIdentifier GeneralizationId => null;

		/// <summary>
		/// There is no parent, so `includeInherited` has no effect and only system attributes can
		/// be added.
		/// </summary>
		public override void CollectAttributes(bool includeInherited, bool includeSystem, HashSet<IEntity> beenThere, List<IAttr> result)
		{
			if (includeSystem)
				CollectSystemAttributes(beenThere, result);
		}

		public override void CollectAssociations(bool includeInherited, AssociationDirection direction, AllowedAssociationType allowedTypes, bool includeSystem, bool includeNonNavigable, HashSet<IEntity> beenThere, List<IAssociation> result)
		{
			if (includeSystem)
				CollectSystemAssociations(direction, allowedTypes, beenThere, result);
		}

		protected internal override void CollectSystemAssociations(AssociationDirection direction, AllowedAssociationType allowedTypes, HashSet<IEntity> beenThere, List<IAssociation> result)
		{
			foreach (var abstractAssociation in GetSystemAssociations())
			{
				// An association counts as owned when its parent is not this entity and its owner
				// is Default. Normal direction skips owned associations and Reversed skips the
				// rest.
				var isOwned = abstractAssociation.Parent != Container && abstractAssociation.Owner == AssociationOwner.Default;
				if (isOwned && direction == AssociationDirection.Normal) continue;
				if (!isOwned && direction == AssociationDirection.Reversed) continue;

				// A Reference association needs the Reference flag, and any other type needs the
				// ReferenceSet flag.
				if (allowedTypes.HasFlag(abstractAssociation.Type == AssociationType.Reference ? AllowedAssociationType.Reference : AllowedAssociationType.ReferenceSet))
					result.Add(abstractAssociation);
			}
		}

		protected internal override void CollectSystemAttributes(HashSet<IEntity> beenThere, List<IAttr> result)
		{
			EnsureSystemAttrsCreated();

			//Always check object changed first
			if (HasChangedDate)
				result.Add(changedDateAttr);
			if (HasCreatedDate)
				result.Add(createdDateAttr);
			// The version attribute is added only when the entity is persistable and the project's
			// runtime settings enable optimistic locking for data storage.
			if (Persistable && GetProject().Settings.RuntimeSettings.EnableDataStorageOptimisticLocking)
				result.Add(optimisticLockVersion);
		}

		private void EnsureSystemAttrsCreated()
		{
			// All three attributes are created together, so checking one field is enough to know
			// whether all exist.
			if (changedDateAttr == null)
			{
				changedDateAttr = new Attr(Container, "changedDate", new DateTimeAttributeType(), ExportLevel.API);
				createdDateAttr = new Attr(Container, "createdDate", new DateTimeAttributeType(), ExportLevel.API);

				optimisticLockVersion = new Attr(Container, "MxObjectVersion", new LongAttributeType(), ExportLevel.Hidden);
			}
		}

		/// <summary>
		/// This is a lazy iterator: the associations are built only when enumeration starts, and
		/// only on the first enumeration. Both are built regardless of the flags, but each is
		/// yielded only when its flag is set. Both point to the system user entity.
		/// </summary>
		private IEnumerable<AbstractAssociation> GetSystemAssociations()
		{
			var systemDomainModel = GetProject().GetSystemModule().DomainModel;

			var userEntity = Container;

			if (ownerAssoc == null)
				ownerAssoc = new CrossAssociation(systemDomainModel, "owner", Guid.Empty, AssociationType.Reference, AssociationOwner.Default,
				                                  new AssociationDeleteBehavior(null, DeletingBehavior.DeleteMeButKeepReferences, DeletingBehavior.DeleteMeButKeepReferences, true),
				                                  (Entity)userEntity, "", null, ExportLevel.API, SystemModule.UserId);
			if (changedByAssoc == null)
				changedByAssoc = new CrossAssociation(systemDomainModel, "changedBy", Guid.Empty, AssociationType.Reference, AssociationOwner.Default,
				                                      new AssociationDeleteBehavior(null, DeletingBehavior.DeleteMeButKeepReferences, DeletingBehavior.DeleteMeButKeepReferences, true),
				                                      (Entity)userEntity, "", null, ExportLevel.API, SystemModule.UserId);
			
			if (HasOwner)
				yield return ownerAssoc;
			if (HasChangedBy)
				yield return changedByAssoc;
		}

		/// <summary>
		/// The attribute object always exists after this call, but null is returned while the flag
		/// is off.
		/// </summary>
		public Attr GetCreatedDateAttr() 
		{
			EnsureSystemAttrsCreated();
			if (!HasCreatedDate)
				return null;
			return createdDateAttr;
		}

		public Attr GetChangedDateAttr()
		{
			EnsureSystemAttrsCreated();
			if (!HasChangedDate)
				return null;
			return changedDateAttr;
		}

		internal EntityKey GetKey()
		{
			// Null results when the entity has no source or the source returns no key. Otherwise
			// the key's container is set to this object so it belongs under this generalization.
			var key = Container.Source?.GetKey();
			if (key != null) key.Container = this;
			return key;
		}

		/// <summary>
		/// The holders start from the public defaults, so a new entity is persistable and has none
		/// of the system members.
		/// </summary>
		public NoGeneralization(IEntity container) : base(container)
		{
			_hasChangedDate = new UndoAware<bool>(this, DEFAULT_HAS_CHANGED_DATE);
			_hasCreatedDate = new UndoAware<bool>(this, DEFAULT_HAS_CREATED_DATE);
			_hasOwner = new UndoAware<bool>(this, DEFAULT_HAS_OWNER);
			_hasChangedBy = new UndoAware<bool>(this, DEFAULT_HAS_CHANGED_BY);
			_persistable = new UndoAware<bool>(this, DEFAULT_PERSISTABLE);
		}

		[ModelProperty("Key", RetentionType.AlwaysCreateOnDemand, SdkName = "key")]
		// ReSharper disable once UnusedMember.Local (used through reflection)
		private EntityKey Key => GetKey();
	}
}
