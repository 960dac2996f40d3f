/*
 * Represents an association whose child entity is held as a direct object reference, together with
 * a diagram connection location for each end. The constructor stores the child and wraps both
 * locations in UndoAware holders, and the ParentConnection and ChildConnection properties read and
 * write through those holders. ConvertToCrossAssociation and Duplicate each build a fresh object
 * that reuses this one's Guid, name, type, owner, both delete behaviours, documentation and
 * Source, then copy across any delete error message texts. Only Duplicate keeps the connection
 * locations, because a CrossAssociation has none.
 */
using System;
using System.Diagnostics;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	[Storage.ModelClass("DomainModels", "Association", SdkName = "DomainModels$Association", IndependentProperties = true)]
	[DebuggerDisplay("Association {Name}")]
	public sealed class Association : AbstractAssociation
	{
		/// <summary>
		/// Direct reference read by ChildEntity, ChildIdentifier and IsSelfReference;
		/// ChildIdentifier dereferences it, so the child has to be set before that property is
		/// read.
		/// </summary>
		private Entity child;
		private readonly UndoAware<Location> _parentConnection;
		private readonly UndoAware<Location> _childConnection;

		public override IEntity ChildEntity => this.child;

		public override Common.Identifier<IEntity> ChildIdentifier => this.child.Identifier;

		public override bool IsSelfReference => this.Parent == this.Child;

		public Association(IDomainModel container, Guid guid, string name, IEntity parent, IEntity child, AssociationType type, AssociationOwner ownerType, DeletingBehavior parentDeleteBehavior, DeletingBehavior childDeleteBehavior, Location parentConnection, Location childConnection, string documentation) :
			base(container, guid, name, parent, type, ownerType, parentDeleteBehavior, childDeleteBehavior, documentation)
		{
			// The cast throws InvalidCastException for an IEntity that is not an Entity, while a
			// null child passes through unchanged.
			this.child = (Entity)child;
			_parentConnection = new UndoAware<Location>(this, parentConnection, copyValue: true);
			_childConnection = new UndoAware<Location>(this, childConnection, copyValue: true);
		}

		/// <summary>
		/// Marked as used implicitly; it fills in placeholders: a new Guid, an empty name and
		/// documentation, null parent and child, Reference type, default owner,
		/// DeleteMeButKeepReferences on both ends and empty locations.
		/// </summary>
		[UsedImplicitlyAttribute]
		private Association(IDomainModel container) :
			this(container, Guid.NewGuid(), "", null, null, AssociationType.Reference, AssociationOwner.Default, DeletingBehavior.DeleteMeButKeepReferences, DeletingBehavior.DeleteMeButKeepReferences, Location.Empty, Location.Empty, "")
		{}

		/// <summary>
		/// The result lives in newParent's container but keeps this Guid, so identity is carried
		/// over; the connection locations are dropped because the CrossAssociation constructor
		/// takes none.
		/// </summary>
		internal CrossAssociation ConvertToCrossAssociation(IEntity newParent, IEntity newChild)
		{
			var association = new CrossAssociation(newParent.Container, Guid, Name, newParent, newChild, Type, Owner, DeleteBehavior.ParentDeleteBehavior, DeleteBehavior.ChildDeleteBehavior, this.Documentation);
			association.Source = this.Source;

			// copy error messages (if any)
			association.DeleteBehavior.ParentErrorMessageText?.MakeEqualTo(this.DeleteBehavior.ParentErrorMessageText);
			// The ?. skips the copy for an end where the new association has no error message
			// Text.
			association.DeleteBehavior.ChildErrorMessageText?.MakeEqualTo(this.DeleteBehavior.ChildErrorMessageText);

			return association;
		}

		internal Association Duplicate(IEntity newParent, IEntity newChild)
		{
			// Unlike the conversion, this keeps the same Guid and also passes on both connection
			// locations.
			var association = new Association(newParent.Container, Guid, Name, newParent, newChild, Type, Owner, DeleteBehavior.ParentDeleteBehavior, DeleteBehavior.ChildDeleteBehavior, ParentConnection, ChildConnection, this.Documentation);
			association.Source = this.Source;

			// copy error messages (if any)
			association.DeleteBehavior.ParentErrorMessageText?.MakeEqualTo(this.DeleteBehavior.ParentErrorMessageText);
			association.DeleteBehavior.ChildErrorMessageText?.MakeEqualTo(this.DeleteBehavior.ChildErrorMessageText);

			return association;
		}

		/// <summary>
		/// Persisted as a reference under the name ChildPointer.
		/// </summary>
		[ModelProperty("ChildPointer", RetentionType.Always, SdkName = "child", IsPublic = true, StorageType = StorageType.Reference)]
		public Entity Child
		{
			get
			{
				return this.child;
			}
			set
			{
				// Null is rejected here, although the constructors accept a null child.
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				this.child = value;
			}
		}

		[ModelProperty("ParentConnection", RetentionType.NonDefault, SdkName = "parentConnection", Mergeable = true)]
		public Location ParentConnection 
		{ 
			get => _parentConnection.Value;
			set => _parentConnection.Value = value;
		}

		[ModelProperty("ChildConnection", RetentionType.NonDefault, SdkName = "childConnection", Mergeable = true)]
		public Location ChildConnection 
		{ 
			get => _childConnection.Value;
			set => _childConnection.Value = value;
		}

		/// <summary>
		/// Association, CrossAssociation and the delete behaviour all point to the same help page.
		/// </summary>
		public override string GetHelpPageName() { return "associations"; }
	}
}
