/*
 * Builds the version-control status list for one project by comparing the base revision's model
 * file with the working copy's. DoRefresh rebuilds everything: it brings the base file cache up to
 * date and flags a modeler-version change. It then records conflicted units and turns each unit
 * difference into an added, moved, modified or deleted item. RefreshUnits redoes only the given
 * units, and only against the base model that the last successful DoRefresh loaded. Conflict items
 * are always added before difference items, because AddStatusItems uses them to suppress
 * overlapping differences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.MergeLib.UnitsAlgorithm;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Database;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.Main;

namespace Zenranix.Modeler.VersionControl.Status
{
	public class RevStatusCache
	{
		private readonly IBaseFileCacheManager baseFileCacheManager;
		private readonly IMprLoader mprLoader;
		private readonly IVersionControlManager versionControlManager;
		private readonly IModelerVersionProvider modelerVersionProvider;
		private readonly IProject project;
		private readonly List<ProjectStatusItem> items;
		/// <summary>
		/// Set by a successful DoRefresh; it stays null if the base file conversion failed, and
		/// RefreshUnits then does nothing.
		/// </summary>
		private MprInfo baseMpr;

		public RevStatusCache(
			IBaseFileCacheManager baseFileCacheManager,
			IMprLoader mprLoader,
			IVersionControlManager versionControlManager,
			IModelerVersionProvider modelerVersionProvider,
			IProject project)
		{
			this.baseFileCacheManager = baseFileCacheManager;
			this.mprLoader = mprLoader;
			this.versionControlManager = versionControlManager;
			this.modelerVersionProvider = modelerVersionProvider;
			this.project = project;

			baseMpr = null;
			items = new List<ProjectStatusItem>();
		}

		/// <summary>
		/// Hands out a new list, so callers cannot change the cached items.
		/// </summary>
		public IList<ProjectStatusItem> Items => items.ToList();

		public ConflictType ConflictType { get; private set; }

		public void DoRefresh([CanBeNull] IProgressInfo info)
		{
			info?.ReportMessage("Refreshing status information...");

			// Starts from an empty state, so a refresh that stops early leaves no stale items
			// behind.
			baseMpr = null;
			items.Clear();

			try
			{
				baseFileCacheManager.EnsureUpToDate(project.FilePath, info);
			}
			catch (BaseFileConversionException)
			{
				// When the base file cannot be converted, the refresh reports cancellation and
				// leaves the list empty.
				if (info != null)
					info.Cancelled = true;
				return;
			}

			CheckProjectConverted();

			string baseFilePath = baseFileCacheManager.GetBaseFilePath(project.FilePath);
			baseMpr = mprLoader.LoadMpr(baseFilePath, null, false);

			ProjectVersioningInfo versioningInfo = versionControlManager.GetProjectVersioningInfo(project.FilePath);
			var conflictInfoResult = versionControlManager.GetOperation<IGetFileConflictInfoOperation>(versioningInfo.VersionControlSystem).Execute(project.FilePath);
			// If the conflict query fails, the project is treated as having no file conflict.
			ConflictType = conflictInfoResult.Failed ? ConflictType.None : conflictInfoResult.Value.ConflictType;

			MprInfo mineMpr = mprLoader.LoadMpr(project.FilePath, null, false);
			var diffs = new Differ(baseMpr, mineMpr).Diff();

			// Conflict items must exist before AddStatusItems runs, because it skips Modify, Add
			// and Move differences for units that are already conflicted.
			foreach (var unit in project.GetAllStorageObjects<IStorageUnit>())
			{
				CheckConflicts(items, unit);
			}

			AddStatusItems(diffs, ProjectUtil.BuildUnitDictionary(project), baseFilePath);
		}

		private void CheckProjectConverted()
		{
			string modelerVersion = ModelerVersion.GetVersionText();
			string baseModelerVersion = baseFileCacheManager.GetBaseModelerVersion(project.FilePath);
			if (baseModelerVersion != modelerVersion)
			{
				string displayBaseVersion = modelerVersionProvider.GetDisplayVersion(baseModelerVersion);
				string displayMineVersion = modelerVersionProvider.GetDisplayVersion(modelerVersion);
				items.Add(new ProjectConversionItem(project, displayBaseVersion, displayMineVersion));
			}
		}

		/// <summary>
		/// Rebuilds the items of only the given units, using the base model kept from the last
		/// DoRefresh.
		/// </summary>
		public void RefreshUnits<TUnit>(IList<TUnit> units) where TUnit : IStorageUnit
		{
			if (baseMpr == null)
				return;
			var unitIDs = units.Select(u => u.ID);
			// Drops every existing item for these units before they are rebuilt, so no item
			// appears twice.
			items.RemoveAll(i => unitIDs.Contains(i.UnitID));
	
			foreach (var unit in units)
			{
				CheckConflicts(items, unit);
			}

			// We don't want to load IStorageUnits directly as that would mean building the complete DOM
			var mineUnits = mprLoader.LoadUnits(project.FilePath, unitIDs, false);
	
			var diffs = new List<DiffItem>();
			foreach (var mineUnit in mineUnits)
			{
				// A unit that is new in the working copy has no base unit, so null is passed as
				// the base side.
				MprUnit baseUnit = baseMpr.Units.GetOrDefault(mineUnit.UnitID);
				Differ.DiffUnit(diffs, baseUnit, mineUnit);
			}
	
			var unitDict = units.Cast<IStorageUnit>().ToDictionary(u => u.ID);
			AddStatusItems(diffs, unitDict, "");
		}

		private void AddStatusItems(IEnumerable<DiffItem> diffs, Dictionary<Guid, IStorageUnit> unitDict, string baseFilePath)
		{
			foreach (var diff in diffs)
			{
				// A deleted unit is shown only if its base-revision container is still present.
				// For example, if folder F and its document D are both deleted, D is skipped
				// because F is gone, and only F is listed.
				if (diff.Type == DiffItemType.Delete && !unitDict.ContainsKey(baseMpr.Units[diff.UnitID].ContainerID))
					continue;

				if (diff.Type == DiffItemType.Modify && items.Exists(i => i.UnitID == diff.UnitID && i.Status == ProjectStatusKind.ContentsConflicted))
					continue;
				
				if ((diff.Type == DiffItemType.Add || diff.Type == DiffItemType.Move) && items.Exists(i => i.UnitID == diff.UnitID && i.Status == ProjectStatusKind.TreeConflicted))
					continue;

				items.Add(CreateStatusItem(diff, unitDict, baseFilePath, project.FilePath));
			}
		}

		private ProjectStatusItem CreateStatusItem(DiffItem diff, Dictionary<Guid, IStorageUnit> unitDict, string baseFilePath, string mineFilePath)
		{
			// Added, moved and modified units must be in unitDict; deleted units are rebuilt from
			// the base file instead.
			switch (diff.Type)
			{
				case DiffItemType.Add:
					CheckUnitID(diff, unitDict, mineFilePath);
					return new AddedStatusItem(unitDict[diff.UnitID]);

				case DiffItemType.Move:
					CheckUnitID(diff, unitDict, mineFilePath);
					return new MovedStatusItem(unitDict[diff.UnitID]);

				case DiffItemType.Modify:
					CheckUnitID(diff, unitDict, mineFilePath);
					return new ModifiedStatusItem(unitDict[diff.UnitID]);

				case DiffItemType.Delete:
					return CreateDeleteStatusItem(diff.UnitID, baseFilePath);

				default:
					throw new InvalidOperationException("Unknown diff item type: " + diff.Type);
			}
		}

		/// <summary>
		/// Throws with the unit's type, read from the working copy, when a difference names a unit
		/// that unitDict lacks.
		/// </summary>
		private void CheckUnitID(DiffItem diff, Dictionary<Guid, IStorageUnit> unitDict, string mineFilePath)
		{
			if (unitDict.ContainsKey(diff.UnitID))
				return;

			var mprUnit = mprLoader.LoadUnit(mineFilePath, diff.UnitID);
			throw new InvalidOperationException(
				string.Format("Could not create {0} status item for unitID '{1}' of type '{2}'.",
				              diff.Type, diff.UnitID, mprUnit.Contents.Type)
			);
		}

		private ProjectStatusItem CreateDeleteStatusItem(Guid unitID, string baseFilePath)
		{
			Type unitType;
			string unitName;
			Guid containerID;
			ExtractUnitInfo(mprLoader.LoadUnit(baseFilePath, unitID), out unitType, out unitName, out containerID);
			
			// Delete items (documents for example), have their container information lost, go up the tree
			// to get to the project. If something is deleted that lies in another folder, this will be detected
			string containerName = unitName;
			Type type = unitType;
			// Climbs past folders and documents to the first other ancestor. For a document D in
			// folder F in module M, containerName becomes M. If an ancestor is missing from the
			// base file, the name is left empty.
			while (typeof (Folder).IsAssignableFrom(type) || typeof (IDocument).IsAssignableFrom(type))
			{
				var container = mprLoader.LoadUnit(baseFilePath, containerID);
				if (container == null)
				{
					containerName = "";
					break;
				}
				ExtractUnitInfo(container, out type, out containerName, out containerID);
			}

			return new DeletedStatusItem(unitID, unitType, unitName, containerName);
		}

		private static void ExtractUnitInfo(MprUnit mprUnit, out Type unitType, out string unitName, out Guid containerID)
		{
			unitType = TypeCache.GetCachedType(mprUnit.Contents.Type).Type;
			// A unit with a null Name gets an empty string.
			unitName = (string) mprUnit.Contents["Name"] ?? "";
			containerID = mprUnit.ContainerID;
		}

		/// <summary>
		/// A unit can get both a contents and a tree conflict item.
		/// </summary>
		private static void CheckConflicts(List<ProjectStatusItem> result, IStorageUnit unit)
		{
			if (RevUtil.IsConflicted(unit, ProjectStatusKind.ContentsConflicted))
			{
				result.Add(new ContentsConflictStatusItem(unit));
			}

			if (RevUtil.IsConflicted(unit, ProjectStatusKind.TreeConflicted))
			{
				result.Add(new TreeConflictStatusItem(unit));
			}
		}

		public bool HasConflicts()
		{
			return items.Exists(i => i is ConflictStatusItem);
		}
	}
}
