/*
 * Unit-level operations on one mpr file: insert a unit with its container, containment name, hash
 * and contents; read contents by unit ID; update the container, tree conflict or contents; and
 * delete a unit.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Storage.Mpr
{
	public interface IMprHandle
	{
		void InsertUnit(Guid unitID, Guid containerID, string containmentName, string contentsHash, byte[] contents);
		Option<byte[]> GetContents(Guid unitID);
		void UpdateUnitContainer(Guid unitID, Guid containerID, string containmentName);
		void UpdateUnitTreeConflict(Guid unitID, TreeConflictType treeConflict);
		void UpdateUnitContents(Guid unitID, string contentsHash, System.Collections.Generic.IList<ContentsConflictItem> contentsConflicts, byte[] contents);
		void DeleteUnit(Guid unitID);
	}
}
