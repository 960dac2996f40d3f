/*
 * Declares the association contract between two entities, its capabilities, and the enums that
 * describe direction, storage, ownership and type. An association knows its domain model, parent
 * and child, delete behavior and source. Its capabilities say what may be edited and written and
 * from which side. Both type enums are flags.
 */
#nullable disable
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{ 
	public interface IAssociation : IDocumentedObject, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, Zenranix.ModelSDK.Structures.IElement, IDomainElement, INamedDocumentObject, INamedObject, IIdentifiable
	{
		IDomainModel Container { get; }
		System.Guid DataStorageGuid { get; set; }
		AssociationIdentifier Identifier { get; }
		IEntity Parent { get; }
		bool Persistable { get; }
		AssociationType Type { get; set; }
		AssociationOwner Owner { get; set; }
		/// <summary>
		/// Marked CanBeNull, while ChildIdentifier has no such mark.
		/// </summary>
		[Zenranix.Common.CanBeNull] IEntity ChildEntity { get; }
		Zenranix.Modeler.Common.Identifier<IEntity> ChildIdentifier { get; }
		AssociationDeleteBehavior DeleteBehavior { get; }
		bool IsSelfReference { get; }
		bool IsRemoteToRemote { get; }
		AssociationSource Source { get; }
		IAssociationCapabilities Capabilities { get; }
		/// <summary>
		/// Takes one end of the association and returns the other end, either as an entity or, in
		/// the method after it, as an identifier.
		/// </summary>
		IEntity OtherSide(IEntity entity);
		Zenranix.Modeler.Common.Identifier<IEntity> OtherSideIdentifier(IEntity entity);
		Zenranix.Modeler.Common.DataType GetDataType(IEntity from);
		string NameAndType(IEntity from);
		/// <summary>
		/// Two rename paths exist: one goes through an IRenamer and the other does not. Both return
		/// a bool, and raiseStructureChanged defaults to true.
		/// </summary>
		bool Rename(Zenranix.Modeler.Operations.IRenamer renamer, Zenranix.Modeler.Common.ActionMode mode, string newName, bool confirm, bool raiseStructureChanged = true);
		bool ObsoleteRename(Zenranix.Modeler.Common.ActionMode mode, string newName, bool confirm, bool raiseStructureChanged = true);
		Zenranix.Modeler.Projects.ExportLevel ExportLevel { get; set; }

		Zenranix.Modeler.DomainModels.AssociationStorage StorageFormat { get; set; }
	}

	public interface IAssociationCapabilities
	{
		bool CanEdit { get; }
		bool CanEditOwnerAndType { get; }
		bool CanEditDeleteBehavior { get; }
		/// <summary>
		/// Returns a Result for writing the association from the given entity's side, unlike the
		/// plain bool capabilities above.
		/// </summary>
		Zenranix.Modeler.Utility.Result CanWriteFromTheSideOf(IEntity entity);
		Zenranix.Modeler.Utility.Result CanBeUsedInOql { get; }
		Navigability Navigability { get; }
		IEnumerable<DeletingBehavior> PossibleChildDeletingBehaviors();
		IEnumerable<DeletingBehavior> PossibleParentDeletingBehaviors();
	}

	public enum AssociationDirection
	{
		Normal,
		Reversed,
		Both
	}

	public enum AssociationStorage
	{
		Table,
		Column
	}

	public enum AssociationOwner
	{
		Default = 0,
		Both = 1
	}

	[System.Flags]
	public enum AssociationType
	{
		/// <summary>
		/// Flags values 1 and 2 are distinct bits, so Reference | ReferenceSet gives 3.
		/// </summary>
		Reference = 1,
		ReferenceSet = 2
	}

	[System.Flags]
	public enum AllowedAssociationType
	{
		None = 0,
		Reference = 1,
		ReferenceSet = 2,
		All = 3
	}
}
