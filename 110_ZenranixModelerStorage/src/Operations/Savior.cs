/*
 * Saves a unit into the project database, together with its whole subtree of contained units when
 * the unit is not yet stored. Save first checks that the container is already stored and sets up
 * the progress counters. SaveUnit then checks for duplicate GUIDs and writes the unit's BSON
 * contents, hash and containment data through the repository. For new units it recurses into every
 * unit-valued property. The counters are instance fields that each Save resets, so progress covers
 * only the current call.
 */
using System.Collections;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Storage.Mpr.Storage;
using Zenranix.Modeler.Storage.Operations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Storage.Operations
{
    internal class Savior
    {
        private readonly IDatabase database;
        private readonly ITypeCache typeCache;
        private readonly IMprUnitRepository unitRepository;
        private readonly IStorageUtil storageUtil;
        private readonly IUnitWriter unitWriter;

        private int unitCount;
        private int counter;

        public Savior(IDatabase database, ITypeCache typeCache, IMprUnitRepository unitRepository, IStorageUtil storageUtil = null, IUnitWriter unitWriter = null)
        {
            this.database = database;
            this.typeCache = typeCache;
            this.unitRepository = unitRepository;
            // Without injected helpers it falls back to the static duplicate-GUID check and a
            // default UnitWriter.
            this.storageUtil = storageUtil ?? new StorageUtilAdapter();
            this.unitWriter = unitWriter ?? new UnitWriter(typeCache);
        }

        public void Save(IStorageUnit unit, ISet<Guid> unitsToExclude, IProgressInfo info = null)
        {
            // A unit that is its own container is a root and needs no stored parent; every other
            // unit requires its container to be in the database first.
            if (unit != unit.StorageContainer && !database.UnitExists(unit.StorageContainer))
            {
                throw new InvalidOperationException(
                    $"Cannot store {Description.TypeAndName(unit, true, true)} " +
                    $"because its container ({Description.TypeAndName(unit.StorageContainer, true, true)}) is not yet in the database.");
            }

            var isNew = !database.UnitExists(unit);
            unitCount = 0;
            counter = 0;
            if (isNew)
                unitCount += unit.GetAllStorageObjects<IStorageUnit>().Count(u => !unitsToExclude.Contains(u.ID));
            else
                unitCount = 1;

            SaveUnit(unit, isNew, unitsToExclude, info);
        }

        private void SaveUnit(IStorageUnit unit, bool isNew, ISet<Guid> unitsToExclude, IProgressInfo info)
        {
            // Returning here also skips the excluded unit's contained units, because the recursion
            // below is never reached.
            if (unitsToExclude.Contains(unit.ID))
            {
                return;
            }

            // The check runs on each unit before it is written, and a failure aborts the save with
            // the check's message.
            var result = storageUtil.CheckForDuplicateGuids(unit);
            if (result.Failed)
                throw new InvalidOperationException((string)result.ErrorMessage);

            SaveUnitData(unit, isNew);
            if (info != null)
                info.ReportProgress(++counter, unitCount);

            // Only new units recurse. An existing unit keeps its stored children, and everything
            // below a new unit is new as well, which is why true is passed down.
            if (isNew)
                SaveContainedUnits(unit, unitsToExclude, info);
        }

        private void SaveUnitData(IStorageUnit unit, bool isNew)
        {
            var contents = unitWriter.GenerateBsonContents(unit);
            var contentsHash = ContentsUtil.GetContentsHash(contents);

            var unitId = unit.ID;
            var containerID = unit.StorageContainer.ID;
            // The containment name is the attribute name of the container property that holds this
            // unit, or empty when none is found.
            var containmentName = typeCache.GetContainmentProperty(unit.StorageContainer, unit)?.Attribute.Name ?? "";
            var treeConflict = unit.TreeConflict;
            var contentsConflicts = unit.ContentsConflicts;
            unitRepository.InsertOrUpdateUnit(isNew, unitId, containerID, containmentName,
                treeConflict, contentsHash, contentsConflicts, contents);
        }

        private void SaveContainedUnits(IStorageUnit unit, ISet<Guid> unitsToExclude, IProgressInfo info)
        {
            var cachedType = typeCache.FindCachedType(unit.GetType());
            var allUnitProperties = cachedType.GetProperties(StoragePropertyType.Units, StorageMoment.Save);
            foreach (var property in allUnitProperties)
            {
                if (property.IsList)
                {
                    var units = (IList)property.Property.GetValue(unit, null);
                    foreach (IStorageUnit u in units)
                    {
                        SaveUnit(u, true, unitsToExclude, info);
                    }
                }
                else
                {
                    var u = (IStorageUnit)property.Property.GetValue(unit, null);
                    if (u != null)
                    {
                        SaveUnit(u, true, unitsToExclude, info);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adapter that exposes the static StorageUtil as an IStorageUtil.
    /// </summary>
    internal class StorageUtilAdapter : IStorageUtil
    {
        public Result CheckForDuplicateGuids(IStorageUnit unit)
        {
            return StorageUtil.CheckForDuplicateGuids(unit);
        }
    }
}
