/*
 * Resolves version-control conflicts on project units, either by keeping the local state or by
 * replacing units with the head revision. Both public paths follow the same order: save open
 * editors, do the work inside one progress operation, resolve the project file if no conflicts
 * remain, then raise the structure change, reload editors, send an analytics event and raise
 * ConflictResolved. Keeping the local state clears the recorded conflict on each unit. Taking the
 * other side copies each unit from the head file. Each unit is dropped from merge-document
 * tracking before it is changed.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.AnalyticsEvents;
using Zenranix.Modeler.Storage;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.VersionControl.Api.Status;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class RevConflictResolver : IRevConflictResolver
    {
        private readonly IStorageUI storageUI;
        private readonly IProjectManager projectManager;
        private readonly IRevUtil revUtil;
        private readonly IVersionControlManager versionControlManager;
        private readonly ITabbedEditorManager tabbedEditorManager;
        private readonly IStatusCacheManager statusCacheManager;
        private readonly IUpdaterFactory updaterFactory;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IMergingDocumentsManager mergingDocumentsManager;

        /// <summary>
        /// Raised at the very end of either resolve method, after editors are reloaded and the
        /// analytics event is sent. A method that returns early, or that throws, does not raise it.
        /// </summary>
        public event Action ConflictResolved;

        public RevConflictResolver(IStorageUI storageUI, IProjectManager projectManager, IRevUtil revUtil, IVersionControlManager versionControlManager, ITabbedEditorManager tabbedEditorManager, IStatusCacheManager statusCacheManager, IUpdaterFactory updaterFactory, IAnalyticsEventManager analyticsEventManager, IMergingDocumentsManager mergingDocumentsManager)
        {
            this.storageUI = storageUI;
            this.projectManager = projectManager;
            this.revUtil = revUtil;
            this.versionControlManager = versionControlManager;
            this.tabbedEditorManager = tabbedEditorManager;
            this.statusCacheManager = statusCacheManager;
            this.updaterFactory = updaterFactory;
            this.analyticsEventManager = analyticsEventManager;
            this.mergingDocumentsManager = mergingDocumentsManager;
        }

        /// <summary>
        /// Keeps the local version of each unit by clearing its conflict markers. An empty list
        /// passes validation and still saves and reloads editors and raises the event.
        /// </summary>
        public void ResolveUsingMine(IList<UnitStatusItem> unitStatusItems, RevOperationSource source)
        {
            // Fails fast before anything is saved, so a mixed list containing one unconflicted
            // unit changes nothing.
            if (unitStatusItems.Any(usi => usi.Status != ProjectStatusKind.TreeConflicted && usi.Status != ProjectStatusKind.ContentsConflicted))
                throw new ArgumentException("All revStatusKind must be either TreeConflicted or ContentsConflicted");
            IProject project = projectManager.Project.ThrowIfNull();
            int progressCounter = 0;
            // Editors are saved first so unsaved edits are not lost when LoadOpenEditors reloads
            // them after the units change.
            tabbedEditorManager.SaveOpenEditors(project);
            ProgressUtil.Do(true, false, info =>
            {
                foreach (var unitStatusItem in unitStatusItems)
                {
                    IStorageUnit storageUnit = unitStatusItem.Unit;
                    ProjectStatusKind revStatusKind = unitStatusItem.Status;

                    info.ReportMessage("Marking " + Description.TypeAndName(storageUnit, true, true) + " as resolved...");
                    mergingDocumentsManager.StopTrackingDocument(storageUnit.ID);
                    // Documents are cleared inside the updater's callback rather than directly.
                    // Other units are cleared and then saved explicitly through storageUI.
                    if (storageUnit is IDocument document)
                    {
                        updaterFactory.Create(project).UpdateDocument(document, "", () => DoMarkAsResolved(storageUnit, revStatusKind), null);
                    }
                    else
                    {
                        DoMarkAsResolved(storageUnit, revStatusKind);
                        storageUI.SaveUnit(project, storageUnit, info);
                    }

                    // For three items this reports 1/3, 2/3, then 3/3.
                    info.ReportProgress(++progressCounter, unitStatusItems.Count);
                }

                revUtil.ResolveProjectFileIfNoConflicts();
            });
            project.RaiseStructureChanged();
            tabbedEditorManager.LoadOpenEditors(project);
            analyticsEventManager.SendEvent(() => new ResolveConflictEvent(source, ConflictResolutionType.Mine));
            ConflictResolved?.Invoke();
        }


        /// <summary>
        /// Only two statuses reach this, as ResolveUsingMine validates. So the else branch means
        /// ContentsConflicted and clears every contents conflict on the unit.
        /// </summary>
        private static void DoMarkAsResolved(IStorageUnit unit, ProjectStatusKind revStatusKind)
        {
            if (revStatusKind == ProjectStatusKind.TreeConflicted)
            {
                unit.TreeConflict = TreeConflictType.None;
            }
            else
            {
                unit.ContentsConflicts.Clear();
            }
        }

        /// <summary>
        /// Replaces each unit with its head-revision version after user confirmation. The
        /// resolution is recorded as Theirs. An empty list returns immediately, with no dialog, no
        /// event and no editor save.
        /// </summary>
        public void ResolveUsingHead(IList<UnitStatusItem> unitStatusItems, RevOperationSource source)
        {
            if (unitStatusItems.Count == 0)
                return;

            IProject project = projectManager.Project.ThrowIfNull();
            ProjectVersioningInfo versioningInfo = versionControlManager.GetProjectVersioningInfo(project.FilePath);
            IGetFileConflictInfoOperation getFileConflictInfoOperation = versionControlManager.GetOperation<IGetFileConflictInfoOperation>(versioningInfo.VersionControlSystem);
            // The conflict info supplies HeadFilePath, the file every unit is copied from. If it
            // cannot be read, an error is shown before anything is saved or changed.
            Result<FileConflictInfo> fileConflictInfoOption = getFileConflictInfoOperation.Execute(project.FilePath);
            if (fileConflictInfoOption.Failed)
            {
                Dialogs.Error(fileConflictInfoOption.ErrorMessage);
                return;
            }

            // Wording only: one item gives "this document", two or more give "these documents".
            string docString = unitStatusItems.Count > 1 ? "these documents" : "this document";
            if (!Dialogs.AskWarning($"This will replace your version of {docString} with theirs and cannot be undone. Are you sure?"))
            {
                return;
            }

            tabbedEditorManager.SaveOpenEditors(project);

            ProgressUtil.Do(true, false, info =>
            {
                int progress = 0;
                foreach (IStorageUnit unit in unitStatusItems.Select(usi => usi.Unit))
                {
                    // The trailing space keeps the message spacing right. "Foo" gives "Replacing
                    // document Foo with theirs...", and an unnamed unit gives "Replacing document
                    // with theirs...".
                    string unitName = unit is INamedObject named ? named.Name + " " : string.Empty;
                    info.ReportMessage($"Replacing document {unitName}with theirs...");
                    mergingDocumentsManager.StopTrackingDocument(unit.ID);
                    RevUtil.ReplaceUnit(project, unit, fileConflictInfoOption.Value.HeadFilePath);
                    info.ReportProgress(++progress, unitStatusItems.Count);
                }

                revUtil.ResolveProjectFileIfNoConflicts();
                // Units were replaced wholesale, so all cached statuses are refreshed within the
                // same progress operation.
                statusCacheManager.RefreshAll(info);
            });
            project.RaiseStructureChanged();
            tabbedEditorManager.LoadOpenEditors(project);
            analyticsEventManager.SendEvent(() => new ResolveConflictEvent(source, ConflictResolutionType.Theirs));
            ConflictResolved?.Invoke();
        }
    }
}
