/*
 * Creates the toolbars for each status panel view: top level, document level, legacy and current
 * conflict summaries, and conflict resolution. Every toolbar takes back and go-to commands. All of
 * them except the top-level one also take a handler for changes to the purely-visual-changes
 * option.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using System;
using Eto.Forms;

namespace Zenranix.Modeler.VersionControl.Status
{
    internal interface IStatusPanelToolBarFactory
    {
        TopLevelToolbar CreateTopLevelToolbar(
            RelayCommand backCommand,
            RelayCommand goToCommand);

        DocumentLevelToolBar CreateDocumentLevelToolbar(
            RelayCommand backCommand,
            RelayCommand goToCommand,
            Action showPurelyVisualChangesChangedHandler);

        /// <summary>
        /// The legacy summary also receives a display-mode handler and the counts of mine and their
        /// changes.
        /// </summary>
        LegacyConflictSummaryToolbar CreateLegacyConflictSummaryToolbar(
            RelayCommand goBackCommand,
            RelayCommand goToCommand,
            Action<ConflictsDisplayMode> conflictModeChangedHandler,
            Action showPurelyVisualChangesChangedHandler,
            (int Mine, int Their) changesCounts);

        ConflictSummaryToolbar CreateConflictSummaryToolbar(
            RelayCommand goBackCommand,
            RelayCommand goToCommand,
            Action showPurelyVisualChangesChangedHandler,
            Option<Action> beginResolutionHandler);

        /// <summary>
        /// Resolution adds a command parameterized by the chosen ConflictResolutionAction, plus
        /// accept and cancel commands.
        /// </summary>
        ConflictResolutionToolbar CreateConflictResolutionToolbar(
            RelayCommand goBackCommand,
            RelayCommand goToCommand,
            Action showPurelyVisualChangesChangedHandler,
            RelayCommand<ConflictResolutionAction> resolveCommand,
            RelayCommand acceptCommand,
            RelayCommand cancelCommand);
    }
}
