/*
 * Opens the nanoflow call form for an action, with the variables in scope of its containing flow,
 * as a dialog inside a transaction named for the edit.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [Service]
    public class NanoflowCallActionViewProvider : DocumentObjectViewProvider<NanoflowCallAction>
    {
        protected override void EditDocumentObject(NanoflowCallAction documentObject)
        {
            new NanoflowCallActionForm(documentObject, documentObject.Container.ScopeVariables).ShowDialogInTransaction(documentObject, "edit nanoflow call action");
        }
    }
}
