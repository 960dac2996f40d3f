/*
 * Opens WorkflowCallActionForm as a dialog whenever a workflow call action is edited, running the
 * edit in a transaction labelled "edit workflow call action".
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.MicroflowActions;

namespace Zenranix.Modeler.Workflows.View.MicroflowActions
{
    [Service]
    public class WorkflowCallActionViewProvider : DocumentObjectViewProvider<WorkflowCallAction>
    {
        protected override void EditDocumentObject(WorkflowCallAction action)
        {
            FormSpecUtil.ShowEtoDialogInTransaction(new WorkflowCallActionForm(action), action, "edit workflow call action");
        }
    }
}
