using Zenranix.Common;

namespace Zenranix.Modeler.DomainModels
{
	using System;

	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.MessageDefinitions;

	/// <summary>
	/// Interface IAssociation
	///</summary>
	public partial interface IAssociation : IDomainElement, IDocumentedObject
	{
		/// <summary>
		/// Gets the container.
		/// </summary>
		/// <value>The container.</value>
		IDomainModel Container
		{
			// Read-only: the domain model this association belongs to.
			get;
		}

		/// <summary>
		/// Gets or sets the GUID.
		/// </summary>
		/// <value>The GUID.</value>
		Guid Guid
		{
			// Settable, unlike Identifier, so the GUID can be assigned by the implementation.
			get;
			set;
		}

		/// <summary>
		/// Typed identifier of this association.
		/// </summary>
		AssociationIdentifier Identifier
		{
			get;
		}

		/// <summary>
		/// Gets the parent.
		/// </summary>
		/// <value>The parent.</value>
		IEntity Parent
		{
			// The parent side; the child side is read through ChildEntity or ChildIdentifier.
			get;
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="IAssociation" /> is persistable.
		/// </summary>
		/// <value><c>true</c> if persistable; otherwise, <c>false</c>.</value>
		bool Persistable
		{
			// Read-only here; derived by the implementation.
			get;
		}

		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		/// <value>The type.</value>
		AssociationType Type { get; set; }

		/// <summary>
		/// Gets or sets the owner.
		/// </summary>
		/// <value>The owner.</value>
		AssociationOwner Owner { get; set; }

		// apparently, it is possible that Sprintr SDK returns a null value here, even though that is not allowed
		[CanBeNull]
		/// <summary>
		/// Gets the child.
		/// </summary>
		/// <value>The child.</value>
		IEntity ChildEntity { get; }

		/// <summary>
		/// The child identifier, which callers can use when ChildEntity is null.
		/// </summary>
		Identifier<IEntity> ChildIdentifier { get; }

		/// <summary>
		/// Gets the delete behavior.
		/// </summary>
		/// <value>The delete behavior.</value>
		AssociationDeleteBehavior DeleteBehavior { get; }

		/// <summary>
		/// Gets a value indicating whether this instance is recursive.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is recursive; otherwise, <c>false</c>.
		/// </value>
		bool IsSelfReference { get; }

		/// <summary>
		/// Together with IsSelfReference, tells callers the kind of entities on the two sides.
		/// </summary>
		bool IsRemoteToRemote { get; }

		/// <summary>
		/// Returns the other side of an association.
		/// </summary>
		/// <param name="entity"></param>
		IEntity OtherSide(IEntity entity);

		/// <summary>
		/// Identifier of the entity on the other side of an association
		/// </summary>
		Identifier<IEntity> OtherSideIdentifier(IEntity entity);

		/// <summary>
		/// Where this association comes from.
		/// </summary>
		AssociationSource Source { get; }

		/// <summary>
		/// Returns the type of an association from a given entity.
		/// </summary>
		/// <param name="from">From.</param>
		/// <returns>DataType.</returns>
		DataType GetDataType(IEntity from);

		/// <summary>
		/// Names the and type.
		/// </summary>
		/// <param name="from">From.</param>
		/// <returns>System.String.</returns>
		string NameAndType(IEntity from);

		/// <summary>
		/// Returns whether the rename took place. Mode and confirm decide how the action runs and
		/// whether the user is asked.
		/// </summary>
		bool Rename(ActionMode mode, string newName, bool confirm);

		/// <summary>
		/// Ask here what a caller may do with the association before changing it.
		/// </summary>
		IAssociationCapabilities Capabilities { get; }
	}

	/// <summary>
	/// Common capabilities of associations
	/// </summary>
	public interface IAssociationCapabilities
	{
		/// <summary>
		/// Returns true if the association can be changed.
		/// </summary>
		bool CanEdit { get; }

		/// <summary>
		/// Returns true if the ownership of an aassociation can be changed.
		/// </summary>
		bool CanEditOwnerAndType { get; }

		/// <summary>
		/// Returns true if the deletion behavior can be changed.
		/// </summary>
		bool CanEditDeleteBehavior { get; }

		/// <summary>
		/// Returns true if the association can be written to a .mpr file.
		/// </summary>
		Result CanWrite { get; }
		/// <summary>
		/// A Result rather than a bool, so it can carry the reason the association cannot be used
		/// in OQL.
		/// </summary>
		Result CanBeUsedInOql { get; }
		/// <summary>
		/// Which way the association can be followed.
		/// </summary>
		AssociationNavigability Navigability { get; }
	}

}
