/*
 * Fills the workflow selection of lock and unlock workflow microflow actions from each action's
 * old workflow identifier. Lock actions are updated first, then unlock actions, and FixIDs runs on
 * each microflow once both are done.
 */
using System;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Workflows.MicroflowActions;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.Conversion {
	public class MicroflowLockAndUnlockWorkflowSelectionConversion : OneTimeConversionBase {
		public override string Name => "MicroflowLockAndUnlockWorkflowSelectionConversion";

		public override void Convert(IProject project) {
			// Uses the user modules, which is narrower than the filter used by the workflow
			// conversions.
			foreach (Microflow mf in project.GetDocuments<Microflow>(ModuleTypeFilter.SourceOrProtected, AppStoreModuleFilter.All)) {
				// If an action has an old identifier, it gets a new name selection owned by that
				// action, carrying the same WorkflowId. If it has none, its selection is set to
				// null.
				mf.GetAllStorageObjects<LockWorkflowAction>().ForEach(op => op.WorkflowSelection = (op.OldWorkflowIdentifier != null ? new WorkflowDefinitionNameSelection(op) { WorkflowId = op.OldWorkflowIdentifier } : null));
				// Unlock actions follow the same rule as lock actions.
				mf.GetAllStorageObjects<UnlockWorkflowAction>().ForEach(op => op.WorkflowSelection = (op.OldWorkflowIdentifier != null ? new WorkflowDefinitionNameSelection(op) { WorkflowId = op.OldWorkflowIdentifier } : null));
				FixIDs(mf);
			}
		}
	}
}
