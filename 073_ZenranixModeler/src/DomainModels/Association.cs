/*
 * Concrete association that adds a child entity and two diagram connection locations to the base
 * state. The locations are undo-aware but marked purely visual, while the child, like the parent,
 * is a plain field that rejects null. The public constructors lead into the full one, which first
 * runs the base constructor. A private container-only constructor fills every slot with defaults
 * and shared dummy entities, so an instance exists before its real values are set.
 */
using System;
using System.Diagnostics;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels
{
	/// <summary>
	/// Association.
	/// </summary>
	[ModelClass("DomainModels", "Association", SdkName = "DomainModels$Association", IndependentProperties = true)]
	[DebuggerDisplay("Association {" + nameof(Name) + "}")]
	public sealed class Association: AbstractAssociation
	{
		/// <summary>
		/// Shared by every instance built through the private constructor and created with a null
		/// container, so such associations point at the same placeholder ends until real ones are
		/// assigned.
		/// </summary>
		private static readonly Entity dummyParent = new Entity(null, "DummyAssociationParent");
		private static readonly Entity dummyChild = new Entity(null, "DummyAssociationChild");

		private Entity child;

		private readonly UndoAware<Location> _parentConnection;

		private readonly UndoAware<Location> _childConnection;

		public Association(IDomainModel container, string name, Guid dataStorageGuid, AssociationType type, AssociationOwner owner, [NotNull] AssociationDeleteBehavior deleteBehavior, [NotNull] Entity parent, string documentation, AssociationSource source, ExportLevel exportLevel, [NotNull] Entity child, Location parentConnection, Location childConnection) :
			base(container, name, dataStorageGuid, type, owner, deleteBehavior, parent, documentation, source, exportLevel)
		{
			if (deleteBehavior == null) throw new ArgumentNullException("deleteBehavior");
			if (parent == null) throw new ArgumentNullException("parent");
			// The base constructor already rejects a null delete behavior or parent, so the child
			// is the only argument first checked here.
			if (child == null) throw new ArgumentNullException("child");
			this.child = child;
			// Both locations are marked purely visual, unlike the base wrappers, which are built
			// without this flag.
			_parentConnection = new UndoAware<Location>(this, parentConnection, purelyVisual: true);
			_childConnection = new UndoAware<Location>(this, childConnection, purelyVisual: true);
		}

		/// <summary>
		/// The form the domain model editor and the importers call: parent and child delete
		/// behaviours given apart, no source, the default export level.
		/// </summary>
		public Association(IDomainModel container, Guid guid, string name, IEntity parent, IEntity child, AssociationType type, AssociationOwner ownerType, DeletingBehavior parentDeleteBehavior, DeletingBehavior childDeleteBehavior, Location parentConnection, Location childConnection, string documentation) :
			this(container, name, guid, type, ownerType, new AssociationDeleteBehavior(null, parentDeleteBehavior, childDeleteBehavior, true), (Entity)parent, documentation, null, DEFAULT_EXPORT_LEVEL, (Entity)child, parentConnection, childConnection)
		{
		}

		/// <summary>
		/// A fresh guid is drawn for each instance, both ends keep references on delete, and both
		/// connection locations are empty.
		/// </summary>
		[UsedImplicitly]
		private Association(IDomainModel container)
			: this(container, string.Empty, Guid.NewGuid(), DEFAULT_TYPE, DEFAULT_OWNER, new AssociationDeleteBehavior(null, DeletingBehavior.DeleteMeButKeepReferences, DeletingBehavior.DeleteMeButKeepReferences, true), dummyParent, DEFAULT_DOCUMENTATION, null, DEFAULT_EXPORT_LEVEL, dummyChild, Location.Empty, Location.Empty)
		{
		}
		
		/// <summary>
		/// Child entity
		/// </summary>
		[ModelProperty("ChildPointer", RetentionType.Exported, StorageType = StorageType.Composition, IsPublic = true, SdkName = "child")]
		public Entity Child
		{
			get => child;
			set
			{
				// Null is rejected here just as in the base Parent setter, so ChildEntity stays
				// non-null after construction.
				if (value == null) throw new ArgumentNullException("value");
				child = value;
			}
		}
		
		[ModelProperty("ParentConnection", RetentionType.Real, Mergeable = true, SdkName = "parentConnection")]
		public Location ParentConnection
		{
			get => _parentConnection.Value;
			set => _parentConnection.Value = value;
		}
		
		[ModelProperty("ChildConnection", RetentionType.Real, Mergeable = true, SdkName = "childConnection")]
		public Location ChildConnection
		{
			get => _childConnection.Value;
			set => _childConnection.Value = value;
		}
		
		public override IEntity ChildEntity => Child;
		
		public override Identifier<IEntity> ChildIdentifier => Child.Identifier;

		/// <summary>
		/// True only when Parent and Child are the same entity under the == operator; a
		/// specialization of the parent does not count.
		/// </summary>
		public override bool IsSelfReference => Parent == Child;

		public override string GetHelpPageName()
		{
			return "associations";
		}
	}
}
