/*
 * Renames a user task outcome by calling its RefactorRename with ExecuteWithSaveDone and passes
 * that call's boolean result back to the inherited SDK rename handler.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebEditors.ModelServer;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.Sdk
{
    [Service]
    public class WorkflowTaskOutcomeRenameHandler: SdkRenameHandler<UserTaskOutcome>
    {
        protected override bool Rename(UserTaskOutcome element, string newName)
        {
            return element.RefactorRename(newName, ActionMode.ExecuteWithSaveDone);
        }
    }
}
