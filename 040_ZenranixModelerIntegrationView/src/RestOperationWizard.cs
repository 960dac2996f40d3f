/*
 * Publishes a microflow as an operation of a published REST service. The user picks or creates a
 * resource, then an operation bound to the microflow's identifier is added and edited inside an
 * undo transaction. A resource is created either in an existing service or in a new service added
 * to a folder, each through a dialog. ConfirmPublish lets callers ask before publishing a
 * microflow that already backs an operation.
 */
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
    public class RestOperationWizard
    {
        private readonly IApplicationRootUrlProvider applicationRootUrlProvider;
        private readonly IRestOperationParameterUpdater parameterUpdater;
        private readonly IDialogManager dialogManager;

        public RestOperationWizard(IApplicationRootUrlProvider applicationRootUrlProvider, IRestOperationParameterUpdater parameterUpdater, IDialogManager dialogManager)
        {
            this.applicationRootUrlProvider = applicationRootUrlProvider;
            this.parameterUpdater = parameterUpdater;
            this.dialogManager = dialogManager;
        }

        public void Publish(IMicroflow microflow)
        {
            var selector = new RestResourceSelector(this);
            // The selector may call back into this wizard to create a resource; no value means the
            // user cancelled.
            var selectorResult = selector.SelectRestResource(microflow, MicroflowUtil.SuggestResourceName(microflow));
            if (!selectorResult.HasValue) return;

            Publish(selectorResult.Value, microflow);
        }

        public void Publish(PublishedRestServiceResource resource, IMicroflow microflow)
        {
            // The delegate's return value decides whether the transaction is kept. The operation
            // is added first so the editor works on it in place, and it is removed again if the
            // dialog is cancelled.
            UndoManager.TransactionDo(resource, "Add operation", delegate
            {
                var operation = new PublishedRestServiceOperation(resource, microflow.Identifier);
                resource.Operations.Add(operation);
                if (FormSpecUtil.ShowEtoDialogInTransaction(new PublishedRestServiceOperationEditor(operation, applicationRootUrlProvider, parameterUpdater, null), resource, "Edit operation"))
                    return true;

                resource.Operations.Remove(operation);
                return false;
            });

        }

        public void Publish(PublishedRestService service, IMicroflow microflow)
        {
            var suggestedResourceName = MicroflowUtil.SuggestResourceName(microflow);
            var resource = CreateResource(service, suggestedResourceName);
            // Null means the create-resource dialog was cancelled, so nothing is published.
            if (resource != null)
                Publish(resource, microflow);
        }

        public PublishedRestServiceResource CreateResource(PublishedRestService service, string suggestedResourceName)
        {
            var editor = new CreateResourceEditor(service, suggestedResourceName);
            if (!dialogManager.ShowEtoDialog(editor))
                return null;

            PublishedRestServiceResource createdResource = null;

            // The resource is created inside the undo action and returned through the captured
            // variable.
            UndoManager.Do(service, "Add resource", delegate { createdResource = service.CreateResource(editor.ResourceName); });

            return createdResource;
        }

        public PublishedRestServiceResource CreateResource(IFolder folder, string suggestedResourceName)
        {
            var editor = new CreateResourceEditor(folder, suggestedResourceName);
            if (!dialogManager.ShowEtoDialog(editor))
                return null;

            // A new service with the dialog's service name is added to the folder first, and the
            // resource is then created in it.
            var service = new PublishedRestService(folder, editor.ServiceName);
            folder.AddDocument(service, true, true, true);
            
            return service.CreateResource(editor.ResourceName);
        }

        public static bool ConfirmPublish(IMicroflow microflow)
        {
            // With no existing REST operation for the microflow there is nothing to confirm.
            if (!MicroflowUtil.FindRestOperations(microflow).Any())
                return true;

            return Dialogs.AskQuestion(microflow.TypeAndName() + " is already published as a REST service operation. Do you wish to publish it as a different REST service operation as well?");
        }


    }
}
