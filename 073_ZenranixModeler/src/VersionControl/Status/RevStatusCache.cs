/*
 * Builds the list of status items for a project by comparing the working project file with a
 * cached base copy of it. DoRefresh rebuilds everything: it brings the base file up to date,
 * records version and database-format conversion items, loads the base model, asks version control
 * for the conflict type, diffs base against working copy, and turns conflicts and diffs into
 * items. RefreshUnits recomputes only the given units. It reuses the base model kept by the last
 * successful DoRefresh and does nothing before one. The item list and the base model are shared
 * state that both refresh paths replace or edit in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.MergeLib.UnitsAlgorithm;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Versioning;
using IModelerVersionProvider = Zenranix.Modeler.Utility.Versioning.IModelerVersionProvider;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Status;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.VersionControl.Status;

public class RevStatusCache {
    public RevStatusCache(IBaseFileCacheManager baseFileCacheManager, IMprRepository mprRepository,
        IVersionControlManager versionControlManager, IModelerVersionProvider modelerVersionProvider,
        IProject project, IMetadataRetriever metadataRetriever
    ) {
        this.baseFileCacheManager = baseFileCacheManager;
        this.mprRepository = mprRepository;
        this.versionControlManager = versionControlManager;
        this.modelerVersionProvider = modelerVersionProvider;
        this.project = project;
        this.metadataRetriever = metadataRetriever;
        this.baseMpr = null;
        items = new List<ProjectStatusItem>();
    }

    private readonly IBaseFileCacheManager baseFileCacheManager;
    private readonly IMprRepository mprRepository;
    private readonly IVersionControlManager versionControlManager;
    private readonly IModelerVersionProvider modelerVersionProvider;

    private readonly IProject project;
    private readonly IMetadataRetriever metadataRetriever;

    /// <summary>
    /// Holds all current items; Items hands out a new list each call, so callers cannot change this
    /// one.
    /// </summary>
    private readonly List<ProjectStatusItem> items;
    public IList<ProjectStatusItem> Items {
        get {
            return items.ToList();
        }
    }

    /// <summary>
    /// Null until DoRefresh loads the base model, and again after a failed base-file conversion;
    /// RefreshUnits uses this to skip work, and AddStatusItems assumes it is set.
    /// </summary>
    private MprInfo? baseMpr;
    public ConflictType ConflictType {
        get; private set;
    }

    public void DoRefresh(
        [CanBeNullAttribute] IProgressInfo? info
    ) {
        if (info != null) {
            info.ReportMessage(
                "Refreshing status information..."
            );
        }

        // Cleared first, so a failed conversion below leaves an empty list and no base model
        // rather than stale results.
        this.baseMpr = null;
        items.Clear();

        try {
            baseFileCacheManager.EnsureUpToDate(project.FilePath, info);
        } catch (BaseFileConversionException) {
            if (info != null) {
                // Returning here leaves ConflictType as set by the previous refresh, since it is
                // only assigned further down.
                info.RequestCancellation();
            }
            return;
        }

        // Runs before the diff, so conversion and format items come before any unit items in the
        // list.
        CheckProjectConverted();

        string baseFilePath = baseFileCacheManager.GetBaseFilePath(project.FilePath);
        this.baseMpr = mprRepository.LoadMpr(baseFilePath);
        CheckDatabaseFormatChanged(baseFilePath);

        ProjectVersioningInfo vinfo = versionControlManager.GetProjectVersioningInfo(project.FilePath);
        Result<MprConflictInfo> result = versionControlManager.GetOperation<IGetMprConflictInfoOperation>(vinfo.VersionControlSystem)
            .Execute(project.FilePath, false);
        // A failed conflict query is reported as no conflict rather than as an error.
        this.ConflictType = result.Failed ? ConflictType.None : result.Value.ConflictType;

        MprInfo mineMpr = mprRepository.LoadMpr(project.FilePath);

        List<DiffItem> diffs = new Differ(baseMpr, mineMpr).Diff();

        // Check all units that might appear in the calculated diffs list for conflicts.
        foreach (IStorageUnit unit in project.GetAllStorageObjects<IStorageUnit>()) {
            CheckConflicts(items, unit);
        }

        AddStatusItems(diffs, project.BuildUnitDictionary(), baseFilePath);
    }

    private void CheckDatabaseFormatChanged(string baseFilePath) {
        // Both metadata reads must succeed; if either fails, no format item is added and the
        // refresh goes on.
        Result<Metadata> mineMetadata = metadataRetriever.RetrieveMetadata(project.FilePath);
        Result<Metadata> baseMetadata = metadataRetriever.RetrieveMetadata(baseFilePath);
        if (baseMetadata.Failed || mineMetadata.Failed) {
            return;
        }
        DatabaseFormat baseFormat = baseMetadata.Value.DatabaseFormat;
        DatabaseFormat mineFormat = mineMetadata.Value.DatabaseFormat;
        if (mineFormat != baseFormat) {
            items.Add(new ProjectFormatConversionItem(project, baseFormat, mineFormat));
        }
    }

    private void CheckProjectConverted() {
        string currentVersion = modelerVersionProvider.GetVersionWithBuildNumber();
        string baseVersion = baseFileCacheManager.GetBaseModelerVersion(project.FilePath);
        // The comparison includes the build number, so a base made by a different build of the
        // same version still yields a conversion item, labelled with the plain versions from
        // GetVersion.
        if (baseVersion != currentVersion) {
            string sourceVersion = modelerVersionProvider.GetVersion(baseVersion);
            string targetVersion = modelerVersionProvider.GetVersion(currentVersion);
            items.Add(new ProjectConversionItem(project, sourceVersion, targetVersion));
        }
    }

    public void RefreshUnits<TUnit>(IList<TUnit> units,
        [CanBeNullAttribute] IProgressInfo? info
    ) where TUnit : IStorageUnit {
        if (info != null) {
            info.ReportMessage(
                "Refreshing status information..."
            );
        }

        if (this.baseMpr == null) {
            return;
        }

        // This is a lazy query over units, evaluated again by RemoveAll's predicate and by
        // LoadUnits.
        var unitIDs = units.Select(u => u.ID);
        // Remove all status items for the selected units.
        items.RemoveAll(i => unitIDs.Contains(i.UnitID));
        // Do conflict check.
        foreach (TUnit unit in units) {
            // Conflict items for the selected units are re-added before the diff, for the same
            // skip rule as in DoRefresh.
            CheckConflicts(items, unit);
        }

        // Load them from the project file.
        ICollection<MprUnit> mineUnits = mprRepository.LoadUnits(project.FilePath, unitIDs, false);

        // Calculate the differences.
        List<DiffItem> diffs = new List<DiffItem>();
        foreach (MprUnit mineUnit in mineUnits) {
            // A unit that is new since the base has no base entry, so the diff is given null for
            // it.
            MprUnit? baseUnit = baseMpr.Units.GetOrDefault(mineUnit.UnitID);
            Differ.DiffUnit(diffs, baseUnit, mineUnit);
        }

        // The dictionary holds only the selected units. Delete diffs whose base container is not
        // among them are dropped in AddStatusItems.
        Dictionary<Guid, IStorageUnit> unitDict = units.Cast<IStorageUnit>().ToDictionary(u => u.ID);

        AddStatusItems(diffs, unitDict, "");
    }

    private void AddStatusItems(IEnumerable<DiffItem> diffs, Dictionary<Guid, IStorageUnit> unitDict, string baseFilePath) {
        foreach (DiffItem diff in diffs) {
            // Nested delete diffs are no longer in the unitDict.
            if (diff.Type == DiffItemType.Delete && !unitDict.ContainsKey(baseMpr!.Units[diff.UnitID].ContainerID)) {
                continue;
            }
            // Conflicts will always be reported separately.
            if (diff.Type == DiffItemType.Change && items.Exists(i => i.UnitID == diff.UnitID && i.Status == ProjectStatusKind.ContentsConflicted)) {
                continue;
            }
            // Delete diffs are never suppressed by conflicts; only Change, Add and Move are
            // checked.
            if ((diff.Type == DiffItemType.Add || diff.Type == DiffItemType.Move) && items.Exists(i => i.UnitID == diff.UnitID && i.Status == ProjectStatusKind.TreeConflicted)) {
                continue;
            }

            items.Add(CreateStatusItem(diff, unitDict, baseFilePath, project.FilePath));
        }
    }

    private ProjectStatusItem CreateStatusItem(DiffItem diff, Dictionary<Guid, IStorageUnit> unitDict, string baseFilePath, string mineFilePath) {
        // Add, Move and Change need the unit in the dictionary; Delete is built from the base
        // file, since the unit no longer exists in the project.
        switch (diff.Type) {
            case DiffItemType.Add:
                CheckUnitID(diff, unitDict, mineFilePath);
                return new AddedStatusItem(unitDict[diff.UnitID]);
            case DiffItemType.Move:
                CheckUnitID(diff, unitDict, mineFilePath);
                return new MovedStatusItem(unitDict[diff.UnitID]);
            case DiffItemType.Change:
                CheckUnitID(diff, unitDict, mineFilePath);
                return new ModifiedStatusItem(unitDict[diff.UnitID]);
            case DiffItemType.Delete:
                return CreateDeleteStatusItem(diff.UnitID, baseFilePath);
            default:
                throw new InvalidOperationException("Unknown diff item type: " + diff.Type.ToString());
        }
    }

    private void CheckUnitID(DiffItem diff, Dictionary<Guid, IStorageUnit> unitDict, string mineFilePath) {
        if (unitDict.ContainsKey(diff.UnitID)) {
            return;
        }
        // The unit is loaded from the working file only to name its type in the exception message.
        MprUnit mineUnit = mprRepository.LoadUnit(mineFilePath, diff.UnitID);
        throw new InvalidOperationException(
            $"Could not create {diff.Type} status item for unitID '{diff.UnitID}' of type '{mineUnit.Contents.Type}'."
        );
    }

    private ProjectStatusItem CreateDeleteStatusItem(Guid unitID, string baseFilePath) {
        MprUnit mprUnit = mprRepository.LoadUnit(baseFilePath, unitID);
        ExtractUnitInfo(mprUnit, out Type unitType, out string unitName, out Guid containerID);
        string containerName = unitName;
        Type containerType = unitType;
        // Walks up the base tree while the current type is a folder or document, so the reported
        // container is the nearest other ancestor. For example, a deleted document inside a folder
        // inside a module ends at the module's name. A deleted unit of any other type reports its
        // own name.
        while (typeof(Folder).IsAssignableFrom(containerType) ||
            typeof(IDocument).IsAssignableFrom(containerType)) {
            MprUnit? containerMprUnit = mprRepository.LoadUnit(baseFilePath, containerID);
            // If an ancestor is missing from the base file, the container name is left empty.
            if (containerMprUnit == null) {
                containerName = "";
                break;
            }
            ExtractUnitInfo(containerMprUnit, out containerType, out containerName, out containerID);
        }

        return new DeletedStatusItem(unitID, unitType, unitName, containerName);
    }

    private static void ExtractUnitInfo(MprUnit mprUnit, out Type unitType, out string unitName, out Guid containerID) {
        unitType = Database.TypeCache.GetCachedType(mprUnit.Contents.Type).Type;
        // A unit without a Name value gets an empty name.
        unitName = (string?)mprUnit.Contents["Name"] ?? "";
        containerID = mprUnit.ContainerID;
    }

    private static void CheckConflicts(List<ProjectStatusItem> result, IStorageUnit unit) {
        if (unit.IsConflicted(ProjectStatusKind.ContentsConflicted)) {
            // Both checks run independently, so one unit can yield a contents conflict item and a
            // tree conflict item.
            result.Add(new ContentsConflictStatusItem(unit));
        }
        if (unit.IsConflicted(ProjectStatusKind.TreeConflicted)) {
            result.Add(new TreeConflictStatusItem(unit));
        }
    }

    public bool HasConflicts() {
        // Counts any item that is a ConflictStatusItem, not the ConflictType reported by version
        // control.
        return items.Exists(i => i is ConflictStatusItem);
    }
}
