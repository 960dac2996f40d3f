using Zenranix.Common;
using System.Collections.Generic;

namespace Zenranix.Modeler.Storage
{
	/// <summary>
	/// Describes a unit in a storage unit - rather than construct a virtual tree of connected objects (which is hard to
	/// serialize as a whole), we consider a unit to be a tree of objects all with the same container unit (in other words
	/// the container is the same for all objects in a single file)
	/// </summary>
	public interface IStorageUnit : IStorageObject
	{
		/// <summary>
		/// Gets/sets the unit that contains this unit if any.
		/// </summary>
		[CanBeNull]
		IStorageUnit StorageContainer { get; set; }

		/// <summary>
		/// a 3-way merge tool sets this property to the status in the expression
		/// theirs.ChangeHistory.Edits.LastOrDefault(edit => edit.Date <= mergeBase.Date) == null ? TreeConflictType.None : TreeConflictType.ConflictModifyDelete;
		/// </summary>
		TreeConflictType TreeConflict { get; set; }

		/// <summary>
		/// This collection is empty unless the unit is prompted to write a merged unit to a file.
		/// The objects in the list are instructions indicating the ID of the object that is in conflict, the
		/// member name, the yours value, the base value and the theirs value.
		/// </summary>
		List<ContentsConflictItem> ContentsConflicts { get; }
	}
}
