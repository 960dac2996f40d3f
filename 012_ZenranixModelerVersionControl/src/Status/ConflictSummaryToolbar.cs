/*
 * Builds the conflict summary toolbar: a resolve button followed by the purely visual changes
 * toggle, with an optional callback for starting conflict resolution.
 */
using System;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Status
{
    internal partial class ConflictSummaryToolbar : VersionControlToolbar
    {
        /// <summary>
        /// May be empty; it is stored before CollectControls runs, so it is already set when the
        /// controls are built.
        /// </summary>
        private readonly Option<Action> beginConflictResolutionAction;
        
        public ConflictSummaryToolbar(RelayCommand backCommand, RelayCommand goToCommand, Action showPurelyVisualChangesChangedAction, Option<Action> beginConflictResolutionAction) 
            : base(backCommand, goToCommand, showPurelyVisualChangesChangedAction)
        {
            this.beginConflictResolutionAction = beginConflictResolutionAction;
            CollectControls();
        }
        
        private void CollectControls()
        {
            CreateResolveButton();
            AddPurelyVisualChangesToggleButton();
        }
    }
}
