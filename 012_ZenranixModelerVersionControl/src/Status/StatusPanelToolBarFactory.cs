/*
 * Creates each Revisions Status panel toolbar on request, building a new instance on every call.
 * Only the top-level toolbar needs the injected services, which the factory holds and forwards.
 * The other toolbars are built purely from the commands and callbacks the caller passes in.
 */
using System;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Status
{
    /// <summary>
    /// Factory class for the toolbars used in the Revisions Status panel.
    /// </summary>
    [Service]
    class StatusPanelToolBarFactory : IStatusPanelToolBarFactory
    {
        /// <summary>
        /// Held only for CreateTopLevelToolbar; no other toolbar receives them.
        /// </summary>
        private readonly IProjectManager projectManager;
        private readonly ISprintrConnector sprintrConnector;
        private readonly IUpdaterUI updaterUI;
        private readonly IRevCommitter revCommitter;
        private readonly IVersionControlForms versionControlForms;
        private readonly IRevStatusCommandsRetriever revStatusCommandsRetriever;

        public StatusPanelToolBarFactory(
            IProjectManager projectManager,
            ISprintrConnector sprintrConnector,
            IUpdaterUI updaterUI,
            IRevCommitter revCommitter,
            IVersionControlForms versionControlForms,
            IRevStatusCommandsRetriever revStatusCommandsRetriever)
        {
            this.projectManager = projectManager;
            this.sprintrConnector = sprintrConnector;
            this.updaterUI = updaterUI;
            this.revCommitter = revCommitter;
            this.versionControlForms = versionControlForms;
            this.revStatusCommandsRetriever = revStatusCommandsRetriever;
        }

        public TopLevelToolbar CreateTopLevelToolbar(RelayCommand backCommand, RelayCommand goToCommand)
        {
            // Forwards the held services in the order that TopLevelToolbar's constructor expects;
            // each call builds a fresh toolbar whose Tasks menu starts empty.
            return new TopLevelToolbar(backCommand, goToCommand, projectManager, sprintrConnector, updaterUI, revCommitter, versionControlForms, revStatusCommandsRetriever);
        }

        /// <summary>
        /// Unlike the conflict toolbars, this one takes only the navigation commands and the
        /// visual-changes handler.
        /// </summary>
        public DocumentLevelToolBar CreateDocumentLevelToolbar(RelayCommand backCommand, RelayCommand goToCommand, Action showPurelyVisualChangesChangedHandler)
        {
            return new DocumentLevelToolBar(backCommand, goToCommand, showPurelyVisualChangesChangedHandler);
        }

        /// <summary>
        /// changesCounts is (Mine, Their); for example, (3, 5) yields the caption Changes in mine
        /// (3) and a head caption ending in (5).
        /// </summary>
        public LegacyConflictSummaryToolbar CreateLegacyConflictSummaryToolbar(RelayCommand goBackCommand, RelayCommand goToCommand, Action<ConflictsDisplayMode> conflictModeChangedHandler, Action showPurelyVisualChangesChangedHandler, (int Mine, int Their) changesCounts)
        {
            return new LegacyConflictSummaryToolbar(goBackCommand, goToCommand, conflictModeChangedHandler, showPurelyVisualChangesChangedHandler, changesCounts);
        }
        
        /// <summary>
        /// beginResolutionHandler may be empty and is handed to the toolbar unchanged.
        /// </summary>
        public ConflictSummaryToolbar CreateConflictSummaryToolbar(RelayCommand goBackCommand, RelayCommand goToCommand, Action showPurelyVisualChangesChangedHandler, Option<Action> beginResolutionHandler)
        {
            return new ConflictSummaryToolbar(goBackCommand, goToCommand, showPurelyVisualChangesChangedHandler, beginResolutionHandler);
        }

        /// <summary>
        /// All three resolve buttons share resolveCommand, and each passes its own
        /// ConflictResolutionAction, so the handler receives every action, including
        /// MarkAsResolved, which ToDifferenceSource rejects.
        /// </summary>
        public ConflictResolutionToolbar CreateConflictResolutionToolbar(RelayCommand goBackCommand, RelayCommand goToCommand, Action showPurelyVisualChangesChangedHandler, RelayCommand<ConflictResolutionAction> resolveCommand, RelayCommand acceptCommand, RelayCommand cancelCommand)
        {
            return new ConflictResolutionToolbar(goBackCommand, goToCommand, showPurelyVisualChangesChangedHandler, resolveCommand, acceptCommand, cancelCommand);
        }
    }
}
