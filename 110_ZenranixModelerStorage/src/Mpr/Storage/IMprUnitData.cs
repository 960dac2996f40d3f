/*
 * Read-only view of one stored unit row, handed to the callback of the unit repository's
 * LoadUnits.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Storage.Mpr.Storage
{
	internal interface IMprUnitData
	{
		Guid UnitID { get; }
		Guid ContainerID { get; }
		string ContainmentName { get; }
		TreeConflictType TreeConflict { get; }
		string ContentsHash { get; }
		IEnumerable<ContentsConflictItem> ContentsConflicts { get; }
		byte[] Contents { get; }
	}
}
