/*
 * Holds the shared state and checks of an association between a parent entity and a child entity
 * that subclasses supply. Name, guid and parent are plain fields, while type, owner, storage
 * format, delete behavior, documentation, source and export level sit in UndoAware wrappers. The
 * public Type and Owner setters go through UndoManager.PropDo, and the delete behavior and source
 * get this association as their Container both at construction and on assignment. Renaming hands
 * an IRenamer callbacks that set and restore the name field. Check collects errors on naming,
 * ownership of self-referencing or inherited links, persistability, remote sources and
 * protected-module exports. Capabilities is created on first use and also supplies Navigability.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Storage;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Settings;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.DomainModels
{
	/// <summary>
	/// Base class for associations
	/// </summary>
	[ModelClass("DomainModels", "AbstractAssociation", SdkName = "DomainModels$AssociationBase")]
	[SelectableElement]
	public abstract class AbstractAssociation: DocumentObject<IDomainModel>, IAssociation, IRenameableObject
	{
		/// <summary>
		/// Shared by every association; the same config is passed to the name check in Check and to
		/// the renamer in Rename.
		/// </summary>
		public static NameConfig NameConfig { get; } = NameConfig.StrictMaxLength255;
		/// <summary>
		/// Filled on the first read of Capabilities and never reset afterwards.
		/// </summary>
		private IAssociationCapabilities capabilities;

		/// <summary>
		/// Defaults that the Association constructors pass when a caller gives no value of its own.
		/// </summary>
		public const string DEFAULT_NAME = "";
		public const AssociationType DEFAULT_TYPE = AssociationType.Reference;
		public const AssociationOwner DEFAULT_OWNER = AssociationOwner.Default;
		public const string DEFAULT_DOCUMENTATION = "";
		public const ExportLevel DEFAULT_EXPORT_LEVEL = ExportLevel.Hidden;

		private string name;

		private Guid dataStorageGuid;

		private readonly UndoAware<AssociationType> _type;

		private readonly UndoAware<AssociationOwner> _owner;

		private readonly UndoAware<AssociationStorage> _storageFormat;

		private readonly UndoAware<AssociationDeleteBehavior> _deleteBehavior;

		/// <summary>
		/// Kept as a plain field rather than an UndoAware value; the Parent setter rejects null.
		/// </summary>
		private Entity parent;

		private readonly UndoAware<string> _documentation;

		[ModelProperty("QualifiedName", RetentionType.Virtual, SdkName = "qualifiedName")]
		private string QualifiedName
		{
			get { return GetQualifiedName(); }
		}

		[ModelProperty("UnqualifiedName", RetentionType.Virtual, SdkName = "unqualifiedName")]
		private string UnqualifiedName
		{
			get { return GetUnqualifiedName(); }
		}

		private readonly UndoAware<AssociationSource> _source;

		private readonly UndoAware<ExportLevel> _exportLevel;

		[ModelProperty("Navigability", RetentionType.Virtual, SdkName = "navigability")]
		private Navigability Navigability
		{
			get { return GetNavigability(); }
		}

		[UINameProperty]
		public string FullName
		{
			get { return Identifier.ToString(); }
		}

		public AssociationType Type
		{
			// Reading goes straight to the wrapper, while setting records a "type" property change
			// through UndoManager.PropDo.
			get => TypeStorage;
			set => UndoManager.PropDo(this, "type", delegate
								  {
									  TypeStorage = value;
								  });
		}

		public AssociationOwner Owner
		{
			get => OwnerStorage;
			set => UndoManager.PropDo(this, "owner", delegate
								  {
									  OwnerStorage = value;
									  // Security is updated inside the same delegate as the owner
									  // change, right after the new value is stored.
									  Container.UpdateSecurity();
								  });
		}
		/// <summary>
		/// The entity on the other side of this entity
		/// </summary>
		public abstract IEntity ChildEntity { get; }

		/// <summary>
		/// Returns the Identifier of the other entity
		/// </summary>
		public abstract Identifier<IEntity> ChildIdentifier { get; }

		/// <summary>
		/// Returns whether the association is a self-reference
		/// </summary>
		public abstract bool IsSelfReference { get; }

		IEntity IAssociation.Parent
		{
			get
			{
				return parent;
			}
		}

		/// <summary>
		/// A new identifier is built on every read from the domain model's container identifier and
		/// the current Name, so it follows renames.
		/// </summary>
		public AssociationIdentifier Identifier => new AssociationIdentifier(Container.Container.Identifier, Name);

		/// <summary>
		/// Determines whether this instance can be made persistable.
		/// </summary>
		public bool Persistable => Parent.Persistable;

		/// <summary>
		/// Determines whether this instance is remote and child entity is
		/// </summary>
		public bool IsRemoteToRemote
		{
			get
			{
				// A missing child entity counts as not remote, so the result is false.
				return Parent.IsRemote && (ChildEntity?.IsRemote ?? false);
			}
		}

		protected AbstractAssociation(IDomainModel container, string name, Guid dataStorageGuid, AssociationType type, AssociationOwner owner, [NotNull] AssociationDeleteBehavior deleteBehavior, [NotNull] Entity parent, string documentation, AssociationSource source, ExportLevel exportLevel) : base(container)
		{
			if (deleteBehavior == null) throw new ArgumentNullException("deleteBehavior");
			if (parent == null) throw new ArgumentNullException("parent");
			this.name = name;
			this.dataStorageGuid = dataStorageGuid;
			_type = new UndoAware<AssociationType>(this, type);
			_owner = new UndoAware<AssociationOwner>(this, owner);
			// Storage format is not a constructor argument; it is taken from the project settings
			// when the object is constructed.
			_storageFormat = new UndoAware<AssociationStorage>(this, GetDefaultAssociationStorage());
			_deleteBehavior = new UndoAware<AssociationDeleteBehavior>(this, deleteBehavior);
			this.parent = parent;
			_documentation = new UndoAware<string>(this, documentation);
			_source = new UndoAware<AssociationSource>(this, source);
			_exportLevel = new UndoAware<ExportLevel>(this, exportLevel);
			// Runs after every wrapper is set, so DeleteBehavior already returns the value passed
			// in; Source is linked only when it is non-null.
			UndoManager.JustDo(this , () => DeleteBehavior.Container = this);
			if (Source != null)
			{
				UndoManager.JustDo(this, () => Source.Container = this);
			}
		}

		/// <summary>
		/// Gets the name of this object (unqualified).
		/// </summary>
		[ModelProperty("Name", RetentionType.Real, IsPublic = true, SdkName = "name")]
		public string Name
		{
			get => name;
			// Writes the field directly, without the renamer, the name rules or undo tracking.
			protected set => name = value;
		}

		[ModelProperty("GUID", RetentionType.Exported, IsIdentifier = true, SdkName = "dataStorageGuid")]
		public Guid DataStorageGuid
		{
			get => dataStorageGuid;
			set => dataStorageGuid = value;
		}

		[ModelProperty("Type", RetentionType.Exported, IsPublic = true, SdkName = "type")]
		private AssociationType TypeStorage
		{
			get => _type.Value;
			set => _type.Value = value;
		}

		[ModelProperty("Owner", RetentionType.Exported, IsPublic = true, SdkName = "owner")]
		private AssociationOwner OwnerStorage
		{
			get => _owner.Value;
			set => _owner.Value = value;
		}

		[ModelProperty("StorageFormat", RetentionType.Exported, IsPublic = true, SdkName = "storageFormat")]
		public AssociationStorage StorageFormat
		{
			get => _storageFormat.Value;
			set => _storageFormat.Value = value;
		}

		[ModelProperty("DeleteBehavior", RetentionType.Exported, SdkName = "deleteBehavior")]
		public AssociationDeleteBehavior DeleteBehavior
		{
			get => _deleteBehavior.Value;
			set
			{
				if (value == null) throw new ArgumentNullException("value");
				_deleteBehavior.Value = value;
				// The value is stored first and only then given this association as its container.
				value.Container = this;
			}
		}

		[ModelProperty("ParentPointer", RetentionType.Exported, StorageType = StorageType.Composition, IsPublic = true, SdkName = "parent")]
		public Entity Parent
		{
			get => parent;
			set
			{
				if (value == null) throw new ArgumentNullException("value");
				parent = value;
			}
		}

		/// <summary>
		/// Gets or sets the documentation from this object.
		/// </summary>
		[ModelProperty("Documentation", RetentionType.Real, IsPublic = true, SdkName = "documentation")]
		public string Documentation
		{
			get => _documentation.Value;
			set => _documentation.Value = value;
		}

		[ModelProperty("Source", RetentionType.Exported, IsPublic = true, Optional = true, SdkName = "source")]
		public AssociationSource Source
		{
			get => _source.Value;
			set
			{
				_source.Value = value;
				// Null is accepted, which matches the optional source property; a container is set
				// only on a real value.
				if (value != null)
				{
					value.Container = this;
				}
			}
		}

		[ModelProperty("ExportLevel", RetentionType.Real, SdkName = "exportLevel")]
		private ExportLevel ExportLevelStorage
		{
			get => _exportLevel.Value;
			set => _exportLevel.Value = value;
		}

		public IAssociationCapabilities Capabilities
		{
			get
			{
				return capabilities ?? (capabilities = new AssociationCapabilities(this));
			}
		}

		public ExportLevel ExportLevel
		{
			get
			{
				// The stored level counts only when the module is protected. For example, with API
				// stored in an unprotected module, or when GetModule returns null, the getter
				// reports Hidden. The setter still stores the value, so API shows up again once
				// the module becomes protected.
				return (GetModule()?.ModuleSettings.ExportLevel == ModuleExportLevel.Protected) ? ExportLevelStorage : ExportLevel.Hidden;
			}
			set
			{
				ExportLevelStorage = value;
			}
		}

		Identifier IIdentifiable.Identifier
		{
			get { return Identifier; }
		}

		private string GetQualifiedName()
		{
			return Identifier.ToString();
		}

		private string GetUnqualifiedName()
		{
			return name;
		}

		public void UnsafeRename(string newName)
		{
			// Sets the field directly, with no name check, no renamer and no undo.
			name = newName;
		}

		private AssociationStorage GetDefaultAssociationStorage()
		{
			// Takes the first IProjectSettings document of the project and its
			// IModelerProjectSettings part; a missing project, document or part gives
			// default(AssociationStorage).
			return GetProject()?.ProjectDocuments.OfType<IProjectSettings>().FirstOrDefault()
				?.FindPart<IModelerProjectSettings>()?.DefaultAssociationStorage ?? default(AssociationStorage);
		}

		#region Renames

		bool IRenameableObject.Rename(IRenamer renamer, ActionMode mode, string newName, bool confirm)
		{
			return this.Rename(renamer, mode, newName, confirm);
		}

		bool IRenameableObject.ObsoleteRename(ActionMode mode, string newName, bool confirm)
		{
			return ObsoleteRename(mode, newName, confirm);
		}

		public bool Rename(IRenamer renamer, ActionMode mode, string newName, bool confirm, bool raiseStructureChanged = true)
		{
			var oldName = Name;

			// The old name is captured before the call so that the revert callback can restore it;
			// the container's existing names and NameConfig are handed to the renamer.
			return renamer.Rename(GetProject(), mode, this, NameConfig, Name, newName, Container.GetExistingNames(), () => name = newName, () => name = oldName, raiseStructureChanged: raiseStructureChanged, confirm: confirm);
		}

		public bool ObsoleteRename(ActionMode mode, string newName, bool confirm, bool raiseStructureChanged = true)
		{
			// Resolves a fresh IRenamer from the service locator on every call.
			return Rename(DIContainer.ServiceLocator.ObsoleteResolve<IRenamer>(), mode, newName, confirm, raiseStructureChanged);
		}

		#endregion

		/// <summary>
		/// Returns the other side (bottom or top) of an M2M relationship.
		/// </summary>
		[CanBeNull]
		public IEntity OtherSide(IEntity entity)
		{
			// On the parent side, the child is returned for a self-reference or when the given
			// entity is not the child itself. The parent is returned only when the entity passes
			// IsParentOf while also being the child of an association whose two ends differ. An
			// entity on neither side gets null.
			if (entity.IsParentOf(this, true))
			{
				if (this.Parent.Equals(this.ChildEntity) || !entity.Equals(this.ChildEntity))
				{
					return this.ChildEntity;
				}

				return this.Parent;
			}
			else if (entity.IsChildOf(this, true))
			{
				return Parent;
			}
			else
			{
				return null;
			}
		}

		public Identifier<IEntity> OtherSideIdentifier(IEntity entity)
		{
			return OtherSide(entity)?.Identifier;
		}

		public DataType GetDataType(IEntity from)
		{
			var other = OtherSide(from);
			if (other == null)
				return DataType.Unknown;

			// Only the owner side of a Reference association sees a single object. The other side
			// of it, and either side of other types, see a list. For example, a Reference read
			// from its owner gives Object(other), and read from the non-owner gives List(other).
			if (from.IsOwnerOf(this, true) && Type == AssociationType.Reference)
				return DataType.Object(other);

			return DataType.List(other);
		}

		public string NameAndType(IEntity from)
		{
			var dataType = GetDataType(from);
			return $"{Identifier} ({dataType})";
		}

		public virtual void Check(IProblems problems)
		{
			// The name is checked first, then self-reference ownership, persistability, the delete
			// behavior and remote sources; protected-module rules are added last.
			ProblemsUtil.CheckName(problems, NameConfig, this, Name);

			CheckSelfReference(problems);
			CheckNonPersistable(problems);
			DeleteBehavior.Check(problems);
			CheckRemote(problems);

			// GetModule is used here without the null check the ExportLevel getter applies.
			if (GetModule().ModuleSettings.ExportLevel == ModuleExportLevel.Protected)
			{
				CheckProtectedModuleRequirements(problems);
			}
		}

		private void CheckNonPersistable(IProblems problems)
		{
			// The child is resolved through its identifier, and an unresolved child skips the
			// check.
			var child = ChildIdentifier.Resolve(this);
			if (child == null)
			{
				return;
			}

			if (Parent.Persistable == child.Persistable)
			{
				return;
			}

			// Example: a non-persistable parent with a persistable child and Owner Default passes.
			// A persistable parent with a non-persistable child always fails, whatever the owner.
			if (Parent.Persistable == false && Owner == AssociationOwner.Default)
			{
				return;
			}

			problems.AddError(ProblemDescriptions.CE0001__ASSOCIATION_BETWEEN_PERSISTABLE_ENTITY_AND_NONPERSISTABLE_ENTITY_MUST_START_IN_NONPERSISTABLE_ENTITY_AND_HAVE_OWNER_DEFAULT).At(this);
		}

		private void CheckSelfReference(IProblems problems)
		{
			var child = ChildEntity;
			// Applies when either end is a specialization of the other, and requires Owner Default
			// in that case.
			if (child != null && (child.IsSpecializationOf(parent) || parent.IsSpecializationOf(child)) && Owner != AssociationOwner.Default)
			{
				problems.AddError(ProblemDescriptions.CE0002__OWNER_MUST_BE_DEFAULT_FOR_SELFREFERENTIAL_ASSOCIATIONS).At(this);
			}
		}

		private void CheckRemote(IProblems problems)
		{
			// The check applies only when both ends have remote entity sources; any other mix
			// returns without errors.
			if (!(Parent.Source is RemoteEntitySource parentSource) || !(ChildEntity?.Source is RemoteEntitySource childSource))
			{
				return;
			}

			if (!(Source is RemoteAssociationSource))
			{
				problems.AddError(ProblemDescriptions.CE6597__LOCAL_ASSOCIATION_BETWEEN_EXTERNAL_SOURCES).At(this);
				return;
			}

			// Both remote ends must come from the same document, compared by DocumentId.
			if (!object.Equals(parentSource.DocumentId, childSource.DocumentId))
			{
				problems.AddError(ProblemDescriptions.CE6575__ASSOCIATION_BETWEEN_DIFFERENT_REMOTE_SOURCES).At(this);
			}
		}

		private void CheckProtectedModuleRequirements(IProblems problems)
		{
			// Only the API export level needs both ends to be public; the child is checked only
			// when it exists.
			if (ExportLevel == ExportLevel.API)
			{
				ProtectedModuleCheckUtil.CheckTargetIsPublic(problems, this, Parent);
				if (ChildEntity != null)
				{
					ProtectedModuleCheckUtil.CheckTargetIsPublic(problems, this, ChildEntity);
				}
			}
		}

		private Navigability GetNavigability()
		{
			return Capabilities.Navigability;
		}

		public override string GetHelpPageName()
		{
			return "associations";
		}
	}
}
