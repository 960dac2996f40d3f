/*
 * Registered as a service, this opens the editor for an open-user-task microflow action as a
 * dialog inside a transaction on the edited action, tagged with the given description.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.MicroflowActions;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Workflows.View.MicroflowActions
{
    [Service]
    public class OpenUserTaskActionViewProvider : DocumentObjectViewProvider<OpenUserTaskAction>
    {
        protected override void EditDocumentObject(OpenUserTaskAction documentObject)
        {
            FormSpecUtil.ShowEtoDialogInTransaction(new OpenUserTaskActionForm(documentObject), documentObject, "edit show user task page action");
        }
    }
}
