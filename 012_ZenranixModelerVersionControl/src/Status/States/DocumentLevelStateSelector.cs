/*
 * Chooses the document-level state for a selected project status item, and only unit items get
 * one. Modified units get a modification diff. Contents conflicts reuse a state held by the
 * conflict resolution manager or build a summary-based one. Tree conflicts get a diff against
 * their files. Added and moved units get none. A settings flag picks between fine-grained and
 * legacy conflict summarizing, and each path can end in None when the needed data is missing.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Diffing;
using Zenranix.Modeler.VersionControl.Status.Conflicts;

namespace Zenranix.Modeler.VersionControl.Status.States
{
    [Service]
    internal class DocumentLevelStateSelector : IDocumentLevelStateSelector
    {
        private readonly IDifferencesRendererFactory differencesRendererFactory;
        private readonly IProjectManager projectManager;
        private readonly IMergeAlgorithm mergeAlgorithm;
        private readonly IConflictedUnitsRetriever conflictedUnitsRetriever;
        private readonly IConflictResolutionManager conflictResolutionManager;
        private readonly IDifferencesRendererPipeline pipeline;
        private readonly IModelerSettingsManager modelerSettingsManager;
            
        public DocumentLevelStateSelector(
            IDifferencesRendererFactory differencesRendererFactory,
            IProjectManager projectManager,
            IMergeAlgorithm mergeAlgorithm,
            IConflictedUnitsRetriever conflictedUnitsRetriever,
            IConflictResolutionManager conflictResolutionManager,
            IDifferencesRendererPipeline pipeline,
            IModelerSettingsManager modelerSettingsManager)
        {
            this.differencesRendererFactory = differencesRendererFactory;
            this.projectManager = projectManager;
            this.mergeAlgorithm = mergeAlgorithm;
            this.conflictedUnitsRetriever = conflictedUnitsRetriever;
            this.conflictResolutionManager = conflictResolutionManager;
            this.pipeline = pipeline;
            this.modelerSettingsManager = modelerSettingsManager;
        }

        public Option<IDocumentLevelState> GetState(ProjectStatusItem projectStatusItem)
        {
            // An item that isn't a UnitStatusItem has no document-level state.
            var statusItem = projectStatusItem as UnitStatusItem;
            if (statusItem == null)
            {
                return Option.None;
            }
            // Declared outside the switch because it is the out target of the resolution manager
            // lookup in one case.
            ConflictResolutionState crs;
            switch (statusItem)
            {
                case AddedStatusItem item:
                // Added and moved units return None, just like an unmatched item type.
                case MovedStatusItem movedStatusItem:
                    return Option.None;
                
                case ModifiedStatusItem item:
                    var modificationRows = differencesRendererFactory.Create(item.Unit)
                        .GetModificationRows();
                    return new ModificationState(modificationRows, item.Unit);
                
                case ContentsConflictStatusItem item:
                    // A state the resolution manager already holds takes priority, keeping its
                    // resolved-conflict marks. A fresh contents state is built only when none
                    // exists.
                    return conflictResolutionManager.TryGetConflictResolutionState(item.UnitID, out crs)
                        ? crs
                        : CreateContentsConflictState(item);
                
                case TreeConflictStatusItem item:
                    return CreateTreeConflictState(item);
            }
            return Option.None;
        }

        private Option<IDocumentLevelState> CreateContentsConflictState(ContentsConflictStatusItem contentsConflictStatusItem)
        {
            // A new summarizer is built on each call. The summary's Option is mapped to a state,
            // so a missing summary yields None.
            if (modelerSettingsManager.Settings.EnableFineGrainedConflictResolution)
            {
                var conflictsSummarizer = new ConflictsSummarizer(mergeAlgorithm, conflictedUnitsRetriever, pipeline);

                return conflictsSummarizer.GetConflictsSummary(contentsConflictStatusItem)
                    .Select(summary => (IDocumentLevelState)new ContentsConflictState(
                        summary,
                        contentsConflictStatusItem.Unit));
            }

            // The legacy path uses only the conflicted-units retriever and always opens in
            // Conflicts display mode.
            var legacyConflictsSummarizer = new LegacyConflictsSummarizer(conflictedUnitsRetriever);
            return legacyConflictsSummarizer.GetConflictsSummary(contentsConflictStatusItem)
                .Select(summary => (IDocumentLevelState)new LegacyContentsConflictState(
                    summary, 
                    ConflictsDisplayMode.Conflicts, 
                    contentsConflictStatusItem.Unit));
        }

        private Option<IDocumentLevelState> CreateTreeConflictState(TreeConflictStatusItem treeConflictStatusItem)
        {
            var unit = treeConflictStatusItem.Unit;
            var projectPath = projectManager.Project.ThrowIfNull().FilePath;
            string theirProjectPath, theirDeletedPath;
            // Without the conflict file paths no diff can be built, so the result is None.
            if (!conflictedUnitsRetriever.GetConflictFilePaths(projectPath, out theirProjectPath, out theirDeletedPath))
            {
                return Option.None;
            }
            // Only the two contents-moved tree conflict kinds are diffed. Any other kind yields
            // None even when the paths were found.
            if (unit.TreeConflict != TreeConflictType.ContentsInNewLocation && unit.TreeConflict != TreeConflictType.ContentsInOldLocation)
            {
                return Option.None;
            }
            // ContentsInNewLocation diffs their project against the local project path, while
            // ContentsInOldLocation diffs it against their deleted path.
            var path = unit.TreeConflict == TreeConflictType.ContentsInNewLocation
                ? projectPath 
                : theirDeletedPath;
            var modificationRows = differencesRendererFactory
                .Create(unit, theirProjectPath, path)
                .GetModificationRows();
            return new TreeConflictState(modificationRows, unit);
        }
    }
}
