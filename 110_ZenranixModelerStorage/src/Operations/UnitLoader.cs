/*
 * Rebuilds a tree of storage units from the unit repository. Load first reads every unit's ID,
 * container ID and containment name into a table, and takes as root the row that contains itself.
 * It then descends through each unit's unit-valued properties, matching child rows by container
 * and containment name. Units found in the caller's knownUnits map are reused and re-parented; the
 * rest are constructed from their stored contents. The whole walk runs inside one
 * globalTransactionManager.JustDo call, and each call to Load overwrites the per-load fields.
 */
using System.Collections;
using System.Collections.Generic;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Storage.Mpr.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using System;
using System.Linq;

namespace Zenranix.Modeler.Storage.Operations;

internal class UnitLoader
{
    private ITypeCache typeCache;
    private IMprUnitRepository unitRepository;
    private IGlobalTransactionManager globalTransactionManager;
    private DatabaseLog databaseLog;
    private bool throwOnUnknownObjects;
    
    private int counter;
    private int unknownUnitCount;
    private IProgressInfo progressInfo;
    private List<UnitRow> unitTable;
    private Dictionary<Guid, IStorageUnit> knownUnits;
    private IList<StorageValueError> allValueErrors;

    private class UnitRow
    {
        public required Guid UnitID { get; init; }
        public required Guid ContainerID { get; init; }
        public required string ContainmentName { get; init; }
    }
    
    public UnitLoader(ITypeCache typeCache, IMprUnitRepository unitRepository, IGlobalTransactionManager globalTransactionManager, DatabaseLog databaseLog, bool throwOnUnknownObjects = true)
    {
        this.typeCache = typeCache;
        this.unitRepository = unitRepository;
        this.globalTransactionManager = globalTransactionManager;
        this.databaseLog = databaseLog;
        this.throwOnUnknownObjects = throwOnUnknownObjects;
    }

    /// <summary>
    /// Cancellation surfaces as OperationCanceledException and yields default instead of a partial
    /// tree. After the walk, a root of the wrong type throws StorageFormatException. Any collected
    /// value errors are then thrown together as one StorageLoadException, even though the tree was
    /// fully built.
    /// </summary>
    public T Load<T>(IProgressInfo info, Dictionary<Guid, IStorageUnit> _knownUnits) where T : IStorageUnit
    {
        counter = 0;
        progressInfo = info;
        this.unitTable = RetrieveUnitTable();
        knownUnits = _knownUnits;
        // The progress total counts only units missing from knownUnits; for example, 10 rows with
        // 4 already known give a total of 6.
        this.unknownUnitCount = this.unitTable
            .Select(u => u.UnitID)
            .Except(knownUnits.Keys)
            .Count();
        allValueErrors = [];

        IStorageUnit rootUnit = null;
        try
        {
            globalTransactionManager.JustDo(() =>
            {
                rootUnit = GetRootUnit();
                LoadChildUnits(rootUnit);
            });
        }
        catch (OperationCanceledException)
        {
            return default;
        }
        T result;
        if (rootUnit is T t)
        {
            result = t;
        }
        else
        {
            throw new StorageFormatException("The root unit is not a " + typeof(T).FullName);
        }
        
        if (allValueErrors.Any())
            throw new StorageLoadException(rootUnit, allValueErrors);
        
        return result;
    }

    /// <summary>
    /// Returns null when no unit has this ID. Because it goes through ConstructUnit, it shares the
    /// progress counter and value-error list of the current load.
    /// </summary>
    public IStorageUnit LoadOneUnit(Guid unitID, IStorageUnit container)
    {
        IStorageUnit result = null;
        unitRepository.LoadUnits(UnitQuery.SelectedUnits(unitID), true, unitData => result = ConstructUnit(container, unitData));
        return result;
    }
    
    private List<UnitRow> RetrieveUnitTable()
    {
        var allUnits = new List<UnitRow>();
        // Only the ID, container ID and containment name are taken from each row, to build the
        // in-memory table that drives the walk.
        unitRepository.LoadUnits(UnitQuery.AllUnits, false,
            unitData => allUnits.Add(
                new UnitRow { 
                    UnitID = unitData.UnitID, 
                    ContainerID = unitData.ContainerID, 
                    ContainmentName = unitData.ContainmentName }));
        return allUnits;
    }

    /// <summary>
    /// For each unit property, the children are the table rows whose container is this unit and
    /// whose containment name equals the property's storage name. Units reused from knownUnits come
    /// first, then those loaded from the repository, and a list property keeps that order. A list
    /// is cleared and refilled, while a single property gets the first unit or null. Recursion
    /// starts only after all of this unit's properties are set, and it also descends into reused
    /// units.
    /// </summary>
    private void LoadChildUnits(IStorageUnit unit)
    {
        var children = new List<IStorageUnit>();
        var cachedType = typeCache.GetCachedType(unit.GetType());
        foreach (ICachedProperty unitProp in cachedType.GetProperties(StoragePropertyType.Units, StorageMoment.Load, true))
        {
            ICachedProperty p = unitProp;
            var unitIDs = unitTable.Where(row => row.ContainerID == unit.ID && row.ContainmentName == p.Attribute.Name)
                .Select(row => row.UnitID).ToList();

            var loadedUnits = new List<IStorageUnit>();
            var childrenFromCache = unitIDs.Intersect(knownUnits.Keys).ToList();
            loadedUnits.AddRange(childrenFromCache.Select(i => knownUnits[i]));
            foreach (var loadedUnit in loadedUnits)
            {
                loadedUnit.StorageContainer = unit;
            }
            var childrenFromDatabase = unitIDs.Except(childrenFromCache).ToList();
            if (childrenFromDatabase.Any())
            {
                var newLoadedUnits = LoadUnits(unit, childrenFromDatabase);
                loadedUnits.AddRange(newLoadedUnits);
            }

            if (unitProp.IsList)
            {
                var list = (IList)unitProp.Property.GetValue(unit, null);
                list.Clear();
                loadedUnits.ForEach(u =>
                {
                    list.Add(u);
                    children.Add(u);
                });
            }
            else if (loadedUnits.Count != 0)
            {
                unitProp.Property.SetValue(unit, loadedUnits[0], null);
                children.Add(loadedUnits[0]);
            }
            else
            {
                unitProp.Property.SetValue(unit, null, null);
            }
        }

        foreach (IStorageUnit child in children)
        {
            LoadChildUnits(child);
        }
    }

    /// <summary>
    /// With throwOnUnknownObjects false, a unit whose type the cache does not know is left out of
    /// the result instead of aborting the load; every other exception still propagates.
    /// </summary>
    private IEnumerable<IStorageUnit> LoadUnits(IStorageUnit unit, IEnumerable<Guid> unitIDs)
    {
        var result = new List<IStorageUnit>();
        unitRepository.LoadUnits(UnitQuery.SelectedUnits(unitIDs), true, unitData =>
        {
            IStorageUnit child = null;
            try
            {
                child = ConstructUnit(unit, unitData);
            }
            catch (TypeCacheUnknownTypeException)
            {
                if (throwOnUnknownObjects)
                    throw;
            }
            if (child != null)
                result.Add(child);
        });
        return result;
    }

    private IStorageUnit GetRootUnit()
    {
        // The root is the first row that names itself as its own container, and a table with no
        // such row is rejected.
        var rootUnitRow = unitTable.Find(u => u.UnitID == u.ContainerID);
        if (rootUnitRow == null)
        {
            throw new StorageFormatException("Root unit not found.");
        }
        if (!knownUnits.TryGetValue(rootUnitRow.UnitID, out var rootUnit))
        {
            rootUnit = LoadOneUnit(rootUnitRow.UnitID, null);
        }
        return rootUnit;
    }
    
    private IStorageUnit ConstructUnit(IStorageUnit container, IMprUnitData unitData)
    {
        // A fresh UnitContentsLoader per unit keeps each unit's ValueErrors separate until they
        // are appended to the load-wide list.
        var constructor = new UnitContentsLoader(databaseLog, typeCache, false);
        IStorageUnit result = constructor.ConstructUnitFromContents(container, unitData.Contents);
        allValueErrors.AddRange(constructor.ValueErrors);

        // Values from the repository row overwrite what the contents produced: the ID, the tree
        // conflict and the contents conflicts, which are cleared before being replaced.
        result.ID = unitData.UnitID;
        result.TreeConflict = unitData.TreeConflict;
        result.ContentsConflicts.Clear();
        result.ContentsConflicts.AddRange(unitData.ContentsConflicts);

        // With progress info, each constructed unit checks for cancellation and then reports
        // progress; for example, the third new unit out of six reports 3 of 6.
        if (progressInfo != null)
        {
            progressInfo.ThrowIfCancellationRequested();
            progressInfo.ReportProgress(++counter, unknownUnitCount);
        }
        return result;
    }
}
