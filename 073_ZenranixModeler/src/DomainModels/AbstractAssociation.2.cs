/*
 * Holds the shared state and checks of a domain-model association between a parent entity and a
 * child entity, and leaves the child side to subclasses through ChildEntity, ChildIdentifier and
 * IsSelfReference. Type, owner, delete behavior, documentation and source live in UndoAware
 * wrappers, while name, guid and parent are plain fields. The public Type and Owner setters run
 * inside UndoManager.PropDo and raise an API-changed event on the containing domain model, and
 * Rename goes through a Renamer with apply and restore callbacks. OtherSide feeds GetDataType,
 * which feeds NameAndType. Check runs the name, self-reference, persistability, delete-behavior
 * and remote checks in turn and adds errors to the given problem list.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels
{
	[SelectableElement]
	[ModelClass("DomainModels", "AbstractAssociation", SdkName = "DomainModels$AssociationBase")]
	public abstract class AbstractAssociation : DocumentObject<IDomainModel>, ICheckable, IStorageObject, IAssociation, 
		IHasContext, IElement
	{
		/// <summary>
		/// Shared by Rename and by the name check in Check, so both validate names under the same
		/// rule.
		/// </summary>
		private static readonly NameConfig nameConfig = NameConfig.StrictMaxLength255;

		public abstract IEntity ChildEntity { get; }
		public abstract Identifier<IEntity> ChildIdentifier { get; }
		public abstract bool IsSelfReference { get; }

		/// <summary>
		/// Created on first read of Capabilities and then reused.
		/// </summary>
		private IAssociationCapabilities capabilities;

		public const string DEFAULT_NAME = "";
		public const AssociationType DEFAULT_TYPE = AssociationType.Reference;
		public const AssociationOwner DEFAULT_OWNER = AssociationOwner.Default;
		public const string DEFAULT_DOCUMENTATION = "";
		/// <summary>
		/// Not undo-aware: UnsafeRename and the Name setter write it with no undo record and no
		/// API-changed event, and Rename restores it through its own callback.
		/// </summary>
		private string name;
		private Guid dataStorageGuid;

		readonly UndoAware<AssociationType> _type;
		readonly UndoAware<AssociationOwner> _owner;
		readonly UndoAware<AssociationDeleteBehavior> _deleteBehavior;
		private Entity parent;
		readonly UndoAware<string> _documentation;

		readonly UndoAware<AssociationSource> _source;

		/// <summary>
		/// The parent is cast to Entity, so an IEntity of another class throws InvalidCastException
		/// here. Source starts as null, and the delete behavior is built from the two
		/// DeletingBehavior values with this association as its container.
		/// </summary>
		protected AbstractAssociation(IDomainModel container, Guid guid, string name, IEntity parent,
			AssociationType type, AssociationOwner ownerType, DeletingBehavior parentDeleteBehavior,
			DeletingBehavior childDeleteBehavior, string documentation)
			: base(container)
		{
			Guid = guid;
			this.name = name;
			this.parent = (Entity)parent;
			_type = new UndoAware<AssociationType>(this, type, false);
			_owner = new UndoAware<AssociationOwner>(this, ownerType, false);

			_deleteBehavior = new UndoAware<AssociationDeleteBehavior>(this, new AssociationDeleteBehavior(this, parentDeleteBehavior, childDeleteBehavior), false);
			_documentation = new UndoAware<string>(this, documentation, false);

			_source = new UndoAware<AssociationSource>(this, null, false);
		}

		/// <summary>
		/// The qualified form comes from Identifier, which joins the identifier of the container's
		/// container with Name, so it changes whenever the name changes.
		/// </summary>
		private string GetQualifiedName()
		{
			return Identifier.ToString();
		}

		private string GetUnqualifiedName()
		{
			return name;
		}

		[UINameProperty]
		public string FullName
		{
			get { return Identifier.ToString(); }
		}

		/// <summary>
		/// Sets the field directly, bypassing the Renamer, name validation, undo and the
		/// API-changed event.
		/// </summary>
		public void UnsafeRename(string newName)
		{
			name = newName;
		}

		[ModelProperty("Name", RetentionType.OnDisk, SdkName = "name", IsPublic = true)]
		public string Name
		{
			get { return name; }
			protected set { name = value; }
		}

		[ModelProperty("GUID", RetentionType.Always, SdkName = "dataStorageGuid", IsIdentifier = true)]
		public Guid Guid
		{
			get { return dataStorageGuid; }
			set { dataStorageGuid = value; }
		}

		/// <summary>
		/// Private storage property that the model attribute binds to; it reads and writes the
		/// undo-aware value directly, while the public Type adds the PropDo wrapping and the event.
		/// </summary>
		[ModelProperty("Type", RetentionType.Always, SdkName = "type", IsPublic = true)]
		private AssociationType TypeStorage
		{
			get { return _type.Value; }
			set { _type.Value = value; }
		}

		public AssociationType Type
		{
			get { return TypeStorage; }
			set
			{
				// Type raises the API-changed event with false, while Owner passes true.
				UndoManager.PropDo(this, "type", () =>
				{
					TypeStorage = value;
					Container.RaiseApiChanged(false);
				});
			}
		}

		[ModelProperty("Owner", RetentionType.Always, SdkName = "owner", IsPublic = true)]
		private AssociationOwner OwnerStorage
		{
			get { return _owner.Value; }
			set { _owner.Value = value; }
		}

		public AssociationOwner Owner
		{
			get { return OwnerStorage; }
			set
			{
				UndoManager.PropDo(this, "owner", () =>
				{
					OwnerStorage = value;
					Container.RaiseApiChanged(true);
				});
			}
		}

		[ModelProperty("DeleteBehavior", RetentionType.Always, SdkName = "deleteBehavior")]
		public AssociationDeleteBehavior DeleteBehavior
		{
			get { return _deleteBehavior.Value; }
			// Null is rejected, and the new behavior's Container is pointed back at this
			// association.
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				_deleteBehavior.Value = value;
				value.Container = this;
			}
		}

		/// <summary>
		/// The setter rejects null, but the constructor assigns the parent without that check.
		/// </summary>
		[ModelProperty("ParentPointer", RetentionType.Always, SdkName = "parent", IsPublic = true, StorageType = StorageType.AppInternalSoft)]
		public Entity Parent
		{
			get
			{
				return parent;
			}

			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				parent = value;
			}
		}

		IEntity IAssociation.Parent
		{
			get { return parent; }
		}

		[ModelProperty("Documentation", RetentionType.OnDisk, SdkName = "documentation")]
		public string Documentation
		{
			get { return _documentation.Value; }
			set { _documentation.Value = value; }
		}

		/// <summary>
		/// Never retained: QualifiedName and UnqualifiedName are computed on every read.
		/// </summary>
		[ModelProperty("QualifiedName", RetentionType.Never, SdkName = "qualifiedName")]
		private string QualifiedName
		{
			get { return GetQualifiedName(); }
		}

		[ModelProperty("UnqualifiedName", RetentionType.Never, SdkName = "unqualifiedName")]
		private string UnqualifiedName
		{
			get { return GetUnqualifiedName(); }
		}

		[ModelProperty("Source", RetentionType.Always, SdkName = "source", IsPublic = true, Optional = true)]
		public AssociationSource Source
		{
			get => _source.Value;
			// Null is allowed because the property is optional, and only a non-null source gets
			// this association as its container.
			set
			{
				_source.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		public AssociationIdentifier Identifier
		{
			// A new identifier object is built on every read.
			get { return new AssociationIdentifier(Container.Container.Identifier, Name); }
		}

		/// <summary>
		/// Persistability follows the parent entity alone.
		/// </summary>
		public bool Persistable
		{
			get { return Parent.Persistable; }
		}

		/// <summary>
		/// Both sides of the association is remote
		/// </summary>
		public bool IsRemoteToRemote
		{
			get
			{
				//check if the association is from a remote entity
				if (!Parent.IsRemote)
					return false;
				// When the child entity does not resolve to an entity, the association does not
				// count as remote to remote.
				return ChildEntity?.IsRemote ?? false;
			}
		}

		public IAssociationCapabilities Capabilities
		{
			get
			{
				if (capabilities == null)
					capabilities = new AssociationCapabilities(this);

				return capabilities;
			}
		}

		/// <summary>
		/// The old name is captured before renaming so that the second callback can restore it. The
		/// first callback applies the new name, and the result is whatever the Renamer reports.
		/// </summary>
		public bool Rename(ActionMode mode, string newName, bool confirm)
		{
			string oldName = Name;
			var renamer = new Renamer(GetProject(), null);
			bool success = renamer.Rename(mode, this, nameConfig, Name, newName, Container.GetExistingNames(), () =>
			{
				name = newName;
				Container.RaiseApiChanged(false);
			}, () =>
			{
				name = oldName;
				Container.RaiseApiChanged(false);
			}, null, confirm);
			return success;
		}

		/// <summary>
		/// Returns the entity on the other side of the association, specified by the given origin
		/// </summary>
		/// <param name="entity"></param>
		/// <returns>null if entity is not on either side of the association</returns>
		[CanBeNull]
		public IEntity OtherSide(IEntity entity)
		{
			// The parent test runs first, so for an entity that is both parent and child this
			// returns the child entity.
			if (entity.IsParentOf(this))
				return ChildEntity;
			if (entity.IsChildOf(this))
				return Parent;
			return null;
		}

		/// <summary>
		/// Mirrors OtherSide but yields identifiers, and returns null when the entity is on neither
		/// side.
		/// </summary>
		public Identifier<IEntity> OtherSideIdentifier(IEntity entity)
		{
			if (entity.IsParentOf(this))
				return ChildIdentifier;
			if (entity.IsChildOf(this))
				return Parent.Identifier;
			return null;
		}

		/// <summary>
		/// Returns the datatype of this association from the point of view of the given "from" entity
		/// </summary>
		/// <param name="from"></param>
		/// <returns></returns>
		public DataType GetDataType(IEntity from)
		{
			// An owner side with type Reference gets a single object of the other entity. Any
			// other case, such as the non-owner side or a ReferenceSet, gets a list. An entity on
			// neither side gets Unknown.
			IEntity otherSide = OtherSide(from);
			if (otherSide == null)
				return DataType.Unknown;

			if (from.IsOwnerOf(this) && Type == AssociationType.Reference)
				return DataType.Object(otherSide);

			return DataType.List(otherSide);
		}

		/// <param name="from">Entity at this end of the association</param>
		/// <returns></returns>
		public string NameAndType(IEntity from)
		{
			// The result is the association identifier followed by the data type in parentheses,
			// as seen from the given entity.
			DataType dataType = GetDataType(from);
			return $"{Identifier} ({dataType})";
		}

		/// <summary>
		/// The delete behavior is checked through its own Check, after the association's own rules.
		/// </summary>
		public virtual void Check(IProblems problems)
		{
			ProblemsUtil.CheckName(problems, nameConfig, this, Name);
			CheckSelfReference(problems);
			CheckNonPersistable(problems);
			DeleteBehavior.Check(problems);

			CheckRemote(problems);
		}

		/// <summary>
		/// With both ends persistable, or both not, nothing is reported. A non-persistable parent
		/// with a persistable child passes only when Owner is Default. A persistable parent with a
		/// non-persistable child always fails. If the child identifier does not resolve, the check
		/// is skipped.
		/// </summary>
		private void CheckNonPersistable(IProblems problems)
		{
			IEntity childEntity = ChildIdentifier.Resolve(this);
			if (childEntity == null)
				return;

			if (Parent.Persistable == childEntity.Persistable)
				return; // We're okay

			if (!Parent.Persistable && Owner == AssociationOwner.Default)
				return;

			problems.AddError(ProblemDescriptions.CE0001__ASSOCIATION_BETWEEN_PERSISTABLE_ENTITY_AND_NONPERSISTABLE_ENTITY_MUST_START_IN_NONPERSISTABLE_ENTITY_AND_HAVE_OWNER_DEFAULT).At(this);
		}

		/// <summary>
		/// The error applies when either end is a specialization of the other and Owner is not
		/// Default, and nothing is reported when there is no child entity.
		/// </summary>
		private void CheckSelfReference(IProblems problems)
		{
			IEntity otherEntity = ChildEntity;
			if (otherEntity != null && (otherEntity.IsSpecializationOf(parent) || parent.IsSpecializationOf(otherEntity)) && Owner != AssociationOwner.Default)
				problems.AddError(ProblemDescriptions.CE0002__OWNER_MUST_BE_DEFAULT_FOR_SELFREFERENTIAL_ASSOCIATIONS).At(this);
		}

		/// <summary>
		/// A ReferenceSet is Many from both ends. For a Reference, the parent end sees One only
		/// when Owner is Both and Many otherwise, and the child end always sees One.
		/// </summary>
		public Cardinality GetCardinality(bool fromParent)
		{
			if (Type == AssociationType.ReferenceSet)
				return Cardinality.Many;

			if (fromParent)
			{
				return Owner == AssociationOwner.Both ? Cardinality.One : Cardinality.Many;

			}
			return Cardinality.One;
		}

		Identifier IIdentifiable.Identifier
		{
			get { return Identifier; }
		}

		/// <summary>
		/// Runs only when both the parent's and the child's sources are RemoteEntitySource. The
		/// association's own source must then be a RemoteAssociationSource, and both entities must
		/// come from the same DocumentId, which is compared with the static Equals so null ids
		/// compare without throwing.
		/// </summary>
		private void CheckRemote(IProblems problems)
		{
			var parentSource = Parent.Source as RemoteEntitySource;
			RemoteEntitySource otherSource;
			//this association is not a remote association
			if (parentSource == null || (otherSource = ChildEntity?.Source as RemoteEntitySource) == null)
				return;

			//remote associations should only exist in remote assoc source
			if (!(Source is RemoteAssociationSource))
				problems.AddError(ProblemDescriptions.CE6597__LOCAL_ASSOCIATION_BETWEEN_EXTERNAL_SOURCES).At(this);
			//remote association from different external sources is not allowed
			else if (!Equals(parentSource.DocumentId, otherSource.DocumentId))
				problems.AddError(ProblemDescriptions.CE6575__ASSOCIATION_BETWEEN_DIFFERENT_REMOTE_SOURCES).At(this);
		}

		public override string GetHelpPageName()
		{
			return "associations";
		}
	}
}
