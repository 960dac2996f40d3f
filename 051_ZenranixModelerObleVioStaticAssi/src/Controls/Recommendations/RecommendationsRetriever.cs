/*
 * Runs the static analysis for the open project and keeps two lists: the models shown in the grid
 * and the raw unfiltered problems. GetRecommendations runs a fresh analysis under a progress
 * dialog. GetRecommendationsFromCache refilters the stored unfiltered problems without analyzing
 * again. Both can keep only problems located in the active document, and both replace
 * shownRecommendations with a new list rather than appending to it. Closing a project or changing
 * its structure empties the shown list.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Recommendations;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Utils;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations {
    [Service]
    public class RecommendationsRetriever : IRecommendationsRetriever {
        /// <summary>
        /// The last filter flag passed in. Both filtering paths read it.
        /// </summary>
        private bool limitToCurrentTab { get; set; }

        private readonly Core.IProjectManager projectManager;
        private readonly Core.Gui.IProgressDialog progressDialog;
        private readonly IStaticCodeAnalysisController assistController;
        private readonly IStatusBarController statusBarController;
        private readonly Core.Gui.IDocumentManager documentManager;

        /// <summary>
        /// Clear empties the current list in place, so a caller still holding it sees it emptied. A
        /// refresh instead swaps in a new list.
        /// </summary>
        private List<PerformanceBotRecommendationModel> shownRecommendations;
        /// <summary>
        /// Starts empty, so the cache path and GetNonFilteredRecommendations work before any
        /// analysis has run.
        /// </summary>
        private List<PerformanceBotRecommendation> nonFilteredRecommendations = new List<PerformanceBotRecommendation>();

        public RecommendationsRetriever(Core.IProjectManager projectManager, IStaticCodeAnalysisController assistController, Core.Gui.IProgressDialog progressDialog, IStatusBarController statusBarController, Core.Gui.IDocumentManager documentManager) {
            // Before the modeler core is initialized, the constructor returns here. The
            // dependencies and shown list stay unset and no event handlers are attached.
            if (!ModelerCore.IsInitialized) return;

            // currently shown in grid
            shownRecommendations = new List<PerformanceBotRecommendationModel>();
            this.projectManager = projectManager;
            this.assistController = assistController;
            this.progressDialog = progressDialog;
            this.statusBarController = statusBarController;
            this.documentManager = documentManager;

            projectManager.ProjectClosed += OnProjectClosed;
            projectManager.ProjectStructureChanged += ClearShownRecommendations;
        }

        /// <summary>
        /// Clearing is skipped when the whole modeler is closing. Otherwise a closed project
        /// empties the shown list.
        /// </summary>
        private void OnProjectClosed(Core.IProject project, bool modelerIsClosing) {
            if (modelerIsClosing)
                return;
            ClearShownRecommendations();
        }

        private void ClearShownRecommendations() {
            shownRecommendations.Clear();
        }

        /// <summary>
        /// Stores the flag, starts the analysis through the progress dialog, then returns the list
        /// the field points to. With no project open, nothing runs and the earlier list comes back.
        /// </summary>
        public IEnumerable<PerformanceBotRecommendationModel> GetRecommendations(bool _limitToCurrentTab) {
            limitToCurrentTab = _limitToCurrentTab;
            GetRecommendationsWithProgress();
            return shownRecommendations;
        }

        public IEnumerable<PerformanceBotRecommendation> GetNonFilteredRecommendations() => nonFilteredRecommendations;

        private void AddToShownRecommendations(PerformanceBotRecommendation recommendation) => shownRecommendations.Add(new PerformanceBotRecommendationModel(recommendation));

        /// <summary>
        /// Gives Some only when the active document is an IDocument. Anything else, including null,
        /// gives None.
        /// </summary>
        private Option<IDocument> GetActiveDocument() {
            var currentDocument = documentManager.GetActiveDocument();
            if (currentDocument is IDocument document)
                return Option.Some(document);
            return Option.None;
        }

        private void UpdateAssistRecommendations(Utility.Progress.IProgressInfo progress) {
            var result = assistController.GetRecommendations(projectManager.Project, progress);
            var activeDocument = GetActiveDocument();

            shownRecommendations = new List<PerformanceBotRecommendationModel>();
            // A problem passes when filtering is off, or when any of its filtered locations is a
            // DocumentLocation in the active document. With no active document, any
            // DocumentLocation matches. Example: with the flag on, a problem whose locations hold
            // no DocumentLocation is dropped.
            result.Problems
                .Where(problem => !limitToCurrentTab || problem.FilteredLocations
                    .Any(l => l is DocumentLocation dl && (!activeDocument.HasValue || dl.Document == activeDocument.Value)))
                .ForEach(AddToShownRecommendations);
            // Kept for GetRecommendationsFromCache and GetNonFilteredRecommendations.
            nonFilteredRecommendations = result.NonFilteredProblems.ToList();
        }

        private void GetRecommendationsWithProgress() {
            // Without a project, nothing is analyzed and the status bar is not touched.
            if (projectManager.Project == null) {
                return;
            }
            statusBarController.OnStartWorking("Analyzing");
            // OnEndWorking runs inside the callback after the update, so the status bar stays busy
            // until the analysis finishes.
            progressDialog.Do(true, false, (progressInfo) => {
                UpdateAssistRecommendations(progressInfo);
                statusBarController.OnEndWorking();
            });
        }
    
        /// <summary>
        /// Rebuilds the shown list from the stored unfiltered problems without running the
        /// analysis. The filter is the same one used after a fresh analysis.
        /// </summary>
        public IEnumerable<PerformanceBotRecommendationModel> GetRecommendationsFromCache(bool _limitToCurrentTab) {
            limitToCurrentTab = _limitToCurrentTab;
            var activeDocument = GetActiveDocument();

            shownRecommendations = new List<PerformanceBotRecommendationModel>();

            var filteredRecommendations = assistController.FilterRecommendations(nonFilteredRecommendations);
            // When the controller's filter returns None, the result is an empty list.
            if (filteredRecommendations.HasValue) {
                filteredRecommendations.Value
                    .Where(problem => !limitToCurrentTab || problem.FilteredLocations
                        .Any(l => l is DocumentLocation dl && (!activeDocument.HasValue || dl.Document == activeDocument.Value)))
                    .ForEach(AddToShownRecommendations);
            }
            return shownRecommendations;
        }
    }
}
