using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Storage.Mpr.Storage
{
	/// <summary>
	/// Reads and writes the unit table; requires PrepareForAccess first.
	/// </summary>
	internal interface IMprUnitRepository : IDisposable
	{
		void CreateUnitTable();

		/// <summary>
		/// isNew chooses between inserting a row and updating an existing one.
		/// </summary>
		void InsertOrUpdateUnit(bool isNew, Guid unitID, Guid containerID, string containmentName, TreeConflictType treeConflict, string contentsHash,
			IList<ContentsConflictItem> contentsConflicts, byte[] contents);

		void UpdateUnitContainer(Guid unitID, Guid containerID, string containmentName);
		void UpdateUnitTreeConflict(Guid unitID, TreeConflictType treeConflict);
		void UpdateUnitContents(Guid unitID, string contentsHash, IList<ContentsConflictItem> contentsConflicts, byte[] contents);

		bool UnitExists(Guid unitID);
		/// <summary>
		/// Empty when the file has no root unit.
		/// </summary>
		Option<Guid> GetRootUnitID();
		int GetNumberOfUnits();

		/// <summary>
		/// Calls the handler once per matching row instead of returning a list.
		/// </summary>
		void LoadUnits(UnitQuery unitQuery, bool loadContents, Action<IMprUnitData> handleUnitData);

		void DeleteUnit(Guid unitID);

		/// <summary>
		/// Prepares the transactor for access, by usually connecting to the underlying database connection.
		/// </summary>
		void PrepareForAccess();

		/// <summary>
		/// Finishes the transactor's access completely, by usually commiting changes and disconnecting from any underlying database connections.
		/// </summary>
		void FinalizeChanges();

		/// <summary>
		/// Finish the transactor's access without saving any changes.
		/// </summary>
		void RollbackChanges();
	}
}
