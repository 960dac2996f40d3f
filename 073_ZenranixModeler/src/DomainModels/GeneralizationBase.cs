/*
 * Defines the common base for an entity's generalization setting. In these files that setting is
 * either a Generalization, which points at a parent entity, or a NoGeneralization, which stores
 * its own flags. The abstract members declare the persistence and system-member flags, the parent
 * identifier and the collectors for attributes and associations. The private model properties
 * recompute those same values on every read.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "MaybeGeneralization", SdkName = "DomainModels$GeneralizationBase")]
	public abstract class GeneralizationBase : DocumentObject<IEntity>
	{
		public abstract bool Persistable { get; }
		public abstract bool HasCreatedDate { get; }
		public abstract bool HasChangedDate { get; }
		public abstract bool HasOwner { get; }
		public abstract bool HasChangedBy { get; }

		public abstract EntityIdentifier GeneralizationId { get; }

		/// <summary>
		/// The visited set is passed through the recursion so that each implementation can guard
		/// against walking the same entity twice.
		/// </summary>
		public abstract void CollectAttributes(bool includeInherited, bool includeSystem, HashSet<IEntity> beenThere, List<IAttr> result);

		public abstract void CollectAssociations(bool includeInherited, AssociationDirection direction, AllowedAssociationType allowedTypes, bool includeSystem, bool includeNonNavigable, HashSet<IEntity> beenThere, List<IAssociation> result);
		/// <summary>
		/// These system-only collectors let a Generalization pass the request up its chain without
		/// gathering user-defined attributes or associations.
		/// </summary>
		protected internal abstract void CollectSystemAssociations(AssociationDirection direction, AllowedAssociationType allowedTypes, HashSet<IEntity> beenThere, List<IAssociation> result);
		protected internal abstract void CollectSystemAttributes(HashSet<IEntity> beenThere, List<IAttr> attrs);

		/// <summary>
		/// The identifier is resolved against this object every time the property is read; the
		/// result is not cached.
		/// </summary>
		public IEntity Generalization => GeneralizationId.Resolve<IEntity>(this);

		/// <summary>
		/// These on-demand properties read the abstract flags, so an inheriting entity exposes the
		/// values taken from its root rather than stored values.
		/// </summary>
		[ModelProperty("Persistable", RetentionType.AlwaysCreateOnDemand, SdkName = "persistableRuntime")]
		private bool PersistableRuntime => GetPersistableRuntime();

		private bool GetPersistableRuntime() => Persistable;

		[ModelProperty("HasCreatedDateAttr", RetentionType.AlwaysCreateOnDemand, SdkName = "hasCreatedDateRuntime")]
		private bool HasCreatedDateRuntime => GetHasCreatedDateRuntime();

		private bool GetHasCreatedDateRuntime() => HasCreatedDate;

		[ModelProperty("HasChangedDateAttr", RetentionType.AlwaysCreateOnDemand, SdkName = "hasChangedDateRuntime")]
		private bool HasChangedDateRuntime => GetHasChangedDateRuntime();

		private bool GetHasChangedDateRuntime() => HasChangedDate;

		[ModelProperty("HasOwnerAttr", RetentionType.AlwaysCreateOnDemand, SdkName = "hasOwnerRuntime")]
		private bool HasOwnerRuntime => GetHasOwnerRuntime();

		private bool GetHasOwnerRuntime() => HasOwner;

		[ModelProperty("HasChangedByAttr", RetentionType.AlwaysCreateOnDemand, SdkName = "hasChangedByRuntime")]
		private bool HasChangedByRuntime => GetHasChangedByRuntime();

		private bool GetHasChangedByRuntime() => HasChangedBy;

		[ModelProperty("Generalization", RetentionType.AlwaysCreateOnDemand, SdkName = "generalizationRuntime")]
		private EntityIdentifier GeneralizationRuntimeId => GetGeneralizationRuntimeId();

		private EntityIdentifier GetGeneralizationRuntimeId() => GeneralizationId;

		protected GeneralizationBase(IEntity container) : base(container)
		{}
	}
}
