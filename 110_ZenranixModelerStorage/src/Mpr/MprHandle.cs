/*
 * Exposes unit-level operations on an MPR store by forwarding each call to the unit repository of
 * the storage service given to the constructor, and keeps no state of its own beyond that
 * reference.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Storage.Mpr.Storage;

namespace Zenranix.Modeler.Storage.Mpr
{
    class MprHandle : IMprHandle
    {
        private readonly IMprStorageService mprStorageService;

        public MprHandle(IMprStorageService mprStorageService)
        {
            this.mprStorageService = mprStorageService;
        }

        /// <summary>
        /// Always inserts a new unit with no tree conflict and an empty contents-conflict list;
        /// conflicts are set afterwards through UpdateUnitTreeConflict and UpdateUnitContents.
        /// </summary>
        public void InsertUnit(Guid unitID, Guid containerID, string containmentName, string contentsHash, byte[] contents)
        {
            mprStorageService.UnitRepository.InsertOrUpdateUnit(
                isNew: true, 
                unitID: unitID, 
                containerID: containerID, 
                containmentName: containmentName, 
                treeConflict: TreeConflictType.None, 
                contentsHash: contentsHash, 
                contentsConflicts: new List<ContentsConflictItem>(), 
                contents: contents);
        }
        public Zenranix.Modeler.Utility.Option<byte[]> GetContents(Guid unitID)
        {
            // If the repository reports no unit for this ID, the callback never runs and None is
            // returned; otherwise the contents of the last reported unit replace it.
            Zenranix.Modeler.Utility.Option<byte[]> result = Zenranix.Modeler.Utility.Option.None;
            mprStorageService.UnitRepository.LoadUnits(UnitQuery.SelectedUnits(unitID), true, unitData =>
            {
                result = unitData.Contents;
            });
            return result;
        }
        public void UpdateUnitContainer(Guid unitID, Guid containerID, string containmentName)
        {
            mprStorageService.UnitRepository.UpdateUnitContainer(unitID, containerID, containmentName);
        }
        public void UpdateUnitTreeConflict(Guid unitID, TreeConflictType treeConflict)
        {
            mprStorageService.UnitRepository.UpdateUnitTreeConflict(unitID, treeConflict);
        }
        public void UpdateUnitContents(Guid unitID, string contentsHash, IList<ContentsConflictItem> contentsConflicts, byte[] contents)
        {
            mprStorageService.UnitRepository.UpdateUnitContents(unitID, contentsHash, contentsConflicts, contents);
        }
        public void DeleteUnit(Guid unitID)
        {
            mprStorageService.UnitRepository.DeleteUnit(unitID);
        }
    }
}
