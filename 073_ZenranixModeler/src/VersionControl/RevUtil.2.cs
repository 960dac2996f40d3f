/*
 * Provides version-control helpers for the modeler: conflict checks on storage units, status
 * ranking and icon mapping, rules for which project paths are ignored, and reverting documents to
 * the base file copy. Reverting works in stages. RevertDocuments asks the user to confirm, then
 * sends modified items to RevertChangedDocuments and deleted items to RevertDeletedUnits. Each of
 * those runs inside WithProjectBaseFileDo, which saves open editors, makes the base file current,
 * runs the action in a progress dialog, refreshes the status cache, and reloads the editors. A
 * deleted unit is restored in three steps: it is written into the project file with its missing
 * descendants, the project is reloaded in memory, and its file-system part is restored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Antlr.Runtime;
using Zenranix.Common.Util;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.VersionControl.Files;
using Zenranix.Modeler.VersionControl.Status;
using Wintellect.PowerCollections;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.VersionControl.AnalyticsEvents;
using RC = Zenranix.Modeler.Common.ProblemDescriptions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    public class RevUtil : IRevUtil
    {
        private readonly IProjectManager projectManager;
        private readonly ITabbedEditorManager tabbedEditorManager;
        private readonly IStatusCacheManager statusCacheManager;
        private readonly IBaseFileCacheManager baseFileCacheManager;
        private readonly IFileSystemRestorer fileSystemRestorer;
        private readonly IFileSystem fileSystem;
        private readonly IAnalyticsEventManager analyticsEventManager;
        /// <summary>
        /// Used only by ResolveProjectFileIfNoConflicts, to get the operation that marks the
        /// project file as resolved.
        /// </summary>
        private readonly IVersionControlManager versionControlManager;

        public RevUtil(IProjectManager projectManager, ITabbedEditorManager tabbedEditorManager, IStatusCacheManager statusCacheManager, IBaseFileCacheManager baseFileCacheManager, IFileSystemRestorer fileSystemRestorer, IFileSystem fileSystem, IAnalyticsEventManager analyticsEventManager, IVersionControlManager versionControlManager)
        {
            this.projectManager = projectManager;
            this.tabbedEditorManager = tabbedEditorManager;
            this.statusCacheManager = statusCacheManager;
            this.baseFileCacheManager = baseFileCacheManager;
            this.fileSystemRestorer = fileSystemRestorer;
            this.fileSystem = fileSystem;
            this.analyticsEventManager = analyticsEventManager;
            this.versionControlManager = versionControlManager;
        }

        /// <summary>
        /// Walks every storage unit under each given unit and adds one error if any of them has a
        /// tree or contents conflict, however many there are. The what argument fills in the error
        /// message.
        /// </summary>
        public static void CheckConflicts(IEnumerable<IStorageUnit> units, IProblems problems, string what)
        {
            if (units.Any(d => d.GetAllStorageObjects<IStorageUnit>().Any(IsConflicted)))
            {
                problems.AddError(RC.CE0137__THERE_ARE_MERGE_CONFLICTS_IN_THIS(what));
            }
        }

        /// <summary>
        /// Combines both conflict kinds into a single predicate, so it can be passed as a method
        /// group to Any.
        /// </summary>
        private static bool IsConflicted(IStorageUnit unit)
        {
            return IsConflicted(unit, ProjectStatusKind.TreeConflicted) || IsConflicted(unit, ProjectStatusKind.ContentsConflicted);
        } 
		
        /// <summary>
        /// A tree conflict is a nonzero TreeConflict value, and a contents conflict is a non-empty
        /// ContentsConflicts collection. Passing any other kind throws, so callers can only ask
        /// about these two.
        /// </summary>
        public static bool IsConflicted(IStorageUnit unit, ProjectStatusKind revStatusKind)
        {
            if (revStatusKind != ProjectStatusKind.TreeConflicted && revStatusKind != ProjectStatusKind.ContentsConflicted)
                throw new ArgumentException("revStatusKind must be either TreeConflicted or ContentsConflicted");
            return revStatusKind == ProjectStatusKind.TreeConflicted ? unit.TreeConflict != 0 : unit.ContentsConflicts.Count != 0;
        }

        /// <summary>
        /// Returns silently while any unit in the project is still conflicted.
        /// </summary>
        public void ResolveProjectFileIfNoConflicts()
        {
            var project = projectManager.Project.ThrowIfNull();

            if (project.GetAllStorageObjects<IStorageUnit>().Any(IsConflicted))
            {
                return;
            }

            var operation = versionControlManager.GetOperation<IMarkConflictAsResolvedOperation>(project.ProjectDir);
            // The operation gets the project directory and only the file name of the project file,
            // and ThrowIfFailed makes a failed resolve throw before the marker is touched.
            operation.Execute(project.ProjectDir, Path.GetFileName(project.FilePath)).ThrowIfFailed();

            try
            {
                // Any exception from deleting the merge marker is swallowed, so a marker that is
                // already gone does not fail the call.
                fileSystem.DeleteFile(Path.Combine(project.ProjectDir, MergeMarkerService.MERGE_MARKER_FILE_NAME));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Picks one status by fixed precedence: ContentsConflicted, TreeConflicted, Modified,
        /// Moved, Deleted, Added, then Normal. For example, a unit whose items are Added and
        /// Modified yields Modified. A unit with contents conflicts yields ContentsConflicted
        /// whatever its items say.
        /// </summary>
        public static ProjectStatusKind GetMaxStatus(IStorageUnit unit, MultiDictionary<Guid, ProjectStatusItem> statusItems)
        {
            if (IsConflicted(unit, ProjectStatusKind.ContentsConflicted))
                return ProjectStatusKind.ContentsConflicted;
            if (IsConflicted(unit, ProjectStatusKind.TreeConflicted))
                return ProjectStatusKind.TreeConflicted;

            ICollection<ProjectStatusItem> items = statusItems[unit.ID];
            if (items.Any(i => i.Status == ProjectStatusKind.Modified))
            {
                return ProjectStatusKind.Modified;
            }
            if (items.Any(i => i.Status == ProjectStatusKind.Moved))
            {
                return ProjectStatusKind.Moved;
            }
            if (items.Any(i => i.Status == ProjectStatusKind.Deleted))
            {
                return ProjectStatusKind.Deleted;
            }
            if (items.Any(i => i.Status == ProjectStatusKind.Added))
            {
                return ProjectStatusKind.Added;
            }
            return ProjectStatusKind.Normal;
        }

        /// <summary>
        /// Both conflict kinds share one icon, and Normal or any unlisted kind falls back to
        /// RevNormalSmall.
        /// </summary>
        public static Image GetIcon(ProjectStatusKind status)
        {
            switch (status)
            {
                case ProjectStatusKind.Added:
                    return Icons.AddSmall;
                case ProjectStatusKind.Deleted:
                    return Icons.DeletedSmall;
                case ProjectStatusKind.Moved:
                    return Icons.ArrowSmallRight;
                case ProjectStatusKind.Modified:
                    return Icons.BulletOrange;
                case ProjectStatusKind.TreeConflicted:
                case ProjectStatusKind.ContentsConflicted:
                    return Icons.ConflictedSmall;
                default:
                    return Icons.RevNormalSmall;
            }
        }

        /// <summary>
        /// The inherited status from descendants can override the unit's own status. Conflict
        /// always wins. Change only replaces Normal, so an Added unit with a changed child still
        /// shows the add icon.
        /// </summary>
        public static Eto.Drawing.Image GetEtoIcon(ProjectStatusKind status, InheritedStatus inheritedStatus = InheritedStatus.Normal)
        {
            if (inheritedStatus == InheritedStatus.Conflict)
                return EtoIcons.ConflictedSmall;

            if (inheritedStatus == InheritedStatus.Change && status == ProjectStatusKind.Normal)
                return EtoIcons.BulletOrange;

            switch (status) {
                case ProjectStatusKind.Added:
                    return EtoIcons.AddSmall;
                case ProjectStatusKind.Deleted:
                    return EtoIcons.DeletedSmall;
                case ProjectStatusKind.Moved:
                    return EtoIcons.ArrowSmallRight;
                case ProjectStatusKind.Modified:
                    return EtoIcons.BulletOrange;
                case ProjectStatusKind.TreeConflicted:
                case ProjectStatusKind.ContentsConflicted:
                    return EtoIcons.ConflictedSmall;
                default:
                    return EtoIcons.RevNormalSmall;
            }
        }

        /// <summary>
        /// Document statuses have a Used case and no conflict cases, so conflicts are not shown
        /// through this mapping.
        /// </summary>
        public static Image GetIcon(DocumentStatusKind status)
        {
            switch (status)
            {
                case DocumentStatusKind.Added:
                    return Icons.AddSmall;
                case DocumentStatusKind.Deleted:
                    return Icons.DeletedSmall;
                case DocumentStatusKind.Moved:
                    return Icons.ArrowSmallRight;
                case DocumentStatusKind.Modified:
                    return Icons.BulletOrange;
                case DocumentStatusKind.Used:
                    return Icons.UsedSmall;
                default:
                    return Icons.RevNormalSmall;
            }
        }

        public static Eto.Drawing.Image GetEtoIcon(DocumentStatusKind status)
        {
            switch (status)
            {
                case DocumentStatusKind.Added:
                    return EtoIcons.AddSmall;
                case DocumentStatusKind.Deleted:
                    return EtoIcons.DeletedSmall;
                case DocumentStatusKind.Moved:
                    return EtoIcons.ArrowSmallRight;
                case DocumentStatusKind.Modified:
                    return EtoIcons.BulletOrange;
                case DocumentStatusKind.Used:
                    return EtoIcons.UsedSmall;
                default:
                    return EtoIcons.RevNormalSmall;
            }
        }

        /// <summary>
        /// Only the first segment of the path relative to projectDir is checked,
        /// case-insensitively. So projectDir/theme-cache/a.css returns true, while
        /// projectDir/theme/theme-cache returns false.
        /// </summary>
        public static bool IsAutoMergableFile(string projectDir, string filePath)
        {
            var relativeFilePath = filePath.ToRelativePath(projectDir).Split(new[] {Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar});
            var first = relativeFilePath[0];
            if (first.EqualsIgnoreCase("theme-cache"))
                return true;

            return false;
        }

        public static bool IsIgnoreFile(IProject project, string filePath)
        {
            return IsIgnoreFile(project.Name, project.ProjectDir, filePath);
        }

        /// <summary>
        /// A null relative path becomes "", which splits into a single empty component, matches no
        /// rule, and so is reported as not ignored.
        /// </summary>
        public static bool IsIgnoreFile(string projectName, string projectDir, string filePath)
        {
            var relativePath = filePath.ToRelativePath(projectDir);
            if (relativePath == null)
                relativePath = "";
            return IsIgnoreFile(projectName, relativePath);
        }

        /// <summary>
        /// Components are lowercased, which makes every rule case-insensitive.
        /// </summary>
        public static bool IsIgnoreFile(string projectName, string relativePath)
        {
            var pathComponents = relativePath.Split(new[] {Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar})
                                             .Select(p => p.ToLowerInvariant())
                                             .ToArray();

            // Matches only the javasource/<module>/proxies directory itself, because exactly three
            // components are required. A file inside it has four.
            if (pathComponents.Length == 3 &&
                pathComponents[0] == "javasource" &&
                pathComponents[2] == "proxies")
                return true;
            // Matches only the javasource/system entry itself, at exactly two components.
            if (pathComponents.Length == 2 &&
                pathComponents[0] == "javasource" &&
                pathComponents[1] == "system")
                return true;

            // also ignore the build files
            if (pathComponents.Length >= 2 && pathComponents[0] == "nativemobile" && pathComponents[1] == "builds")
                return true;

            // The concatenation is lazy and is enumerated by Contains below, and the names it
            // holds are already lowercased so they compare against the lowercased components.
            var ignoredFiles = GetIgnoredDirectories().Concat(GetIgnoredFiles(projectName));

            // Ignored directories and files only count at the top level. A nested deployment
            // folder such as javasource/deployment is not matched here.
            if (pathComponents.Length == 1 && ignoredFiles.Contains(pathComponents[0]))
                return true;

            // Ignore any node_modules folder, except below javascriptsource
            if (pathComponents.Length > 0 && pathComponents.Last() == "node_modules")
            {
                // Example: widgets/lib/node_modules is ignored, while
                // javascriptsource/mod/node_modules is not.
                if (pathComponents[0] != "javascriptsource")
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Entries are lowercased so they can be compared directly with the lowercased path
        /// components in IsIgnoreFile.
        /// </summary>
        public static string[] GetIgnoredDirectories()
        {
            return new[]
                   {
                       "deployment".ToLowerInvariant(),
                       "packages".ToLowerInvariant(),
                       "releases".ToLowerInvariant(),
                       ".zenranix-cache",
                   };
        }

        /// <summary>
        /// The project name is lowercased as well. For a project named Shop, the entries are
        /// shop.mpr.bak and shop.mpr.lock.
        /// </summary>
        public static string[] GetIgnoredFiles(string projectName)
        {
            return new[]
            {
                ".classpath",
                ".project",
                (projectName + ".mpr.bak").ToLowerInvariant(),
                (projectName + ".mpr.lock").ToLowerInvariant(),
                "modeler-merge-marker".ToLowerInvariant(),
                "project-settings.user.json".ToLowerInvariant()
            };
        }

        /// <summary>
        /// The input is materialized once. An empty input returns before any prompt, and the prompt
        /// switches between singular and plural wording.
        /// </summary>
        public void RevertDocuments(IEnumerable<ProjectStatusItem> documents, RevOperationSource source)
        {
            var items = documents.ToList();
            if (items.Count == 0)
                return;

            string what = items.Count > 1 ? "these documents" : "this document";
            if (!Dialogs.AskWarning("This will replace your version of " + what + " with the original version and cannot be undone. Are you sure?"))
                return;

            // Only ModifiedStatusItem and DeletedStatusItem entries are acted on, and other item
            // types are skipped. Both revert calls run even when their list is empty, so the save,
            // progress, refresh and reload cycle happens twice.
            var changed = items.OfType<ModifiedStatusItem>().Select(item => item.Unit).ToList();
            RevertChangedDocuments(changed);

            var deleted = items.OfType<DeletedStatusItem>().ToList();
            RevertDeletedUnits(deleted);

            // One analytics event is sent per call, built lazily through the factory, after both
            // revert passes finish.
            analyticsEventManager.SendEvent(() => new RevertChangesEvent(source));
        }

        /// <summary>
        /// Runs inside a progress operation. For each unit, its contents are replaced from the base
        /// file, then its file-system counterpart is moved, and progress is reported as i of
        /// units.Count.
        /// </summary>
        private void RevertChangedDocuments(ICollection<IStorageUnit> units)
        {
            WithProjectBaseFileDo((info, project, baseFilePath) =>
                                  {
                                      int i = 0;
                                      foreach (IStorageUnit unit in units)
                                      {
                                          // The trailing space on the name keeps the message well
                                          // spaced for named units, and unnamed units get
                                          // "Replacing document with original...".
                                          string name = unit is INamedObject ? ((INamedObject)unit).Name + " " : string.Empty;
                                          info.ReportMessage("Replacing document " + name + "with original...");
                                          ReplaceUnit(project, unit, baseFilePath);
                                          fileSystemRestorer.MoveUnitFileSystem(project, unit);
                                          info.ReportProgress(++i, units.Count);
                                      }
                                  });
        }

        /// <summary>
        /// Each deleted item is restored by its unit ID from the base file, with progress reported
        /// per item.
        /// </summary>
        private void RevertDeletedUnits(ICollection<DeletedStatusItem> items)
        {
            WithProjectBaseFileDo((info, project, baseFilePath) =>
                                  {
                                      int i = 0;
                                      foreach (DeletedStatusItem item in items)
                                      {
                                          info.ReportMessage("Restoring " + item.UnitName + "...");
                                          RestoreUnit(project, baseFilePath, item.UnitID);
                                          info.ReportProgress(++i, items.Count);
                                      }
                                  });
        }

        /// <summary>
        /// Throws if the base file has no unit with this ID.
        /// </summary>
        private void RestoreUnit(IProject project, string baseFilePath, Guid unitID)
        {
            var sourceUnit = MprLoader.LoadUnit(baseFilePath, unitID);
            if (sourceUnit == null) throw new InvalidOperationException("Unable to find unit " + unitID + " in file " + baseFilePath + ".");

            var containerId = sourceUnit.ContainerID;
            // Returns true when the container is missing, which skips only this item, and the loop
            // goes on with the rest.
            if (RestoreUnitCheckContainerExists(containerId)) return;

            // The dictionary holds the units currently in the project. It serves two purposes: it
            // stops on-disk restoration from inserting descendants that still exist, and it is
            // passed to the in-memory reload.
            var knownUnits = ProjectUtil.BuildUnitDictionary(project);
            RestoreUnitOnDisk(project, baseFilePath, sourceUnit, knownUnits);
            RestoreUnitInMemory(project, knownUnits);
            fileSystemRestorer.RestoreUnitFileSystem(project, unitID);
        }

        private bool RestoreUnitCheckContainerExists(Guid containerId)
        {
            var project = projectManager.Project.ThrowIfNull();
            // The container must be among the project's current storage units. Otherwise the user
            // is told to restore it first.
            if (project.GetAllStorageObjects<IStorageUnit>().All(u => u.ID != containerId))
            {
                Dialogs.Error("Cannot restore a document whose container has been deleted. Please restore the container first.");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Inserts the unit into the project file, then recurses into its children from the base
        /// file. Children already known are skipped, and their own subtrees are not visited from
        /// this branch.
        /// </summary>
        private static void RestoreUnitOnDisk(IProject project, string baseFilePath, MprUnit sourceUnit, Dictionary<Guid, IStorageUnit> knownUnits)
        {
            MprLoader.InsertUnit(project.FilePath, sourceUnit);

            foreach (var childUnit in MprLoader.GetChildren(baseFilePath, sourceUnit.UnitID, true).Where(u => !knownUnits.ContainsKey(u.UnitID)))
                RestoreUnitOnDisk(project, baseFilePath, childUnit, knownUnits);
        }

        private static void RestoreUnitInMemory(IProject project, Dictionary<Guid, IStorageUnit> knownUnits)
        {
            // Reloads the project from its file, passing the known units to the load.
            Database.Do(project.FilePath, false, db => db.Load<Project>(null, knownUnits, true));
        }

        /// <summary>
        /// The single-document path has its own confirmation and no deleted pass, but sends the
        /// same analytics event.
        /// </summary>
        public void RevertChangedDocument(IStorageUnit unit, RevOperationSource source)
        {
            if (!Dialogs.AskWarning("This will replace your version of the document with the original version and cannot be undone. Are you sure?"))
                return;

            RevertChangedDocuments(unit.Singleton());
            analyticsEventManager.SendEvent(() => new RevertChangesEvent(source));
        }

        /// <summary>
        /// Open editors are saved before the action changes units, and they are reloaded from the
        /// updated project afterwards.
        /// </summary>
        private void WithProjectBaseFileDo(Action<IProgressInfo, IProject, string> action)
        {
            var project = projectManager.Project.ThrowIfNull();
            tabbedEditorManager.SaveOpenEditors(project);

            ProgressUtil.Do(true, false, info =>
                                         {
                                             info.ReportMessage("Preparing...");
                                             try
                                             {
                                                 // The base file must be brought up to date before
                                                 // its path is read and the action runs. Status is
                                                 // refreshed only after the action succeeds.
                                                 baseFileCacheManager.EnsureUpToDate(project.FilePath, info);
                                                 string baseFilePath = baseFileCacheManager.GetBaseFilePath(project.FilePath);
                                                 action(info, project, baseFilePath);
                                                 statusCacheManager.RefreshAll(info);
                                             }
                                             catch (BaseFileConversionException e)
                                             {
                                                 Dialogs.Error(e.Message, e.Details);
                                             }
                                         });
            // Runs after ProgressUtil.Do returns, including when a conversion error was shown.
            project.RaiseStructureChanged();
            tabbedEditorManager.LoadOpenEditors(project);
        }
        
        /// <summary>
        /// UnitReplacer gets its collaborators from the service locator rather than through
        /// injection, which lets this static method be called without an instance.
        /// </summary>
        public static void ReplaceUnit(IProject project, IStorageUnit oldUnit, string replacementFilePath)
        {
			var replacer = new UnitReplacer(project, oldUnit, Utility.DIContainer.ServiceLocator.ObsoleteResolve<Zenranix.Modeler.Operations.IRenamer>(), Utility.DIContainer.ServiceLocator.ObsoleteResolve<IMprRepository>(), Utility.DIContainer.ServiceLocator.ObsoleteResolve<IDatabaseManager>());
			// Loads the replacement contents from the given file, in practice the base file.
			var replacement = replacer.LoadReplacement(replacementFilePath);
			replacer.ApplyReplacement(replacement);

			// Renames are detected only after the replacement is applied, then applied with a null
			// second argument.
			var renames = replacer.DetectRenames();
			replacer.ApplyRenames(renames, null);
        }
    }
}
