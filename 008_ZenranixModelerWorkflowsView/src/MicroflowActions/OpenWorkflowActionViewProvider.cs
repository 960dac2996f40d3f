/*
 * Registered as a service, this opens the editor for an open-workflow microflow action as a dialog
 * inside a transaction on the edited action, tagged with the given description.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.MicroflowActions;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Workflows.View.MicroflowActions
{
    [Service]
    public class OpenWorkflowActionViewProvider : DocumentObjectViewProvider<OpenWorkflowAction>
    {
        protected override void EditDocumentObject(OpenWorkflowAction documentObject)
        {
            FormSpecUtil.ShowEtoDialogInTransaction(new OpenWorkflowActionForm(documentObject), documentObject, "edit show workflow admin page action");
        }
    }
}
