/*
 * Opens the microflow call form for an action, with the variables in scope of its containing flow,
 * as a dialog inside a transaction named for the edit.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [Service]
    public class MicroflowCallActionViewProvider : DocumentObjectViewProvider<MicroflowCallAction>
    {
        protected override void EditDocumentObject(MicroflowCallAction documentObject)
        {
            new MicroflowCallActionForm(documentObject, documentObject.Container.ScopeVariables).ShowDialogInTransaction(documentObject, "edit microflow call action");
        }
    }
}
