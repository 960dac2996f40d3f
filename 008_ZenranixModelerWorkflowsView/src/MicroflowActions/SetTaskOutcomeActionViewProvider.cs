/*
 * Registered as a service, this opens the set-task-outcome microflow action editor as a dialog
 * inside a transaction on the edited action. Unlike the open-user-task and open-workflow
 * providers, it takes an IIconManager in its constructor. It passes that manager on to each form
 * it creates, where the outcome picker uses it.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.MicroflowActions;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Workflows.View.MicroflowActions
{
    [Service]
    public class SetTaskOutcomeActionViewProvider : DocumentObjectViewProvider<SetTaskOutcomeAction>
    {
        private readonly IIconManager iconManager;

        public SetTaskOutcomeActionViewProvider(IIconManager iconManager)
        {
            this.iconManager = iconManager;
        }

        protected override void EditDocumentObject(SetTaskOutcomeAction documentObject)
        {
            FormSpecUtil.ShowEtoDialogInTransaction(new SetTaskOutcomeActionForm(documentObject, iconManager), documentObject, "edit complete user task action");
        }
    }
}
