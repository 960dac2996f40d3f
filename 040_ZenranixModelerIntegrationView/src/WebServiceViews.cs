/*
 * Opens web service dialogs and builds the property descriptor for a consumed web service, reading
 * each input from ViewParameters by a fixed key.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.WebServices;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Integration.View
{
    public static class WebServiceViews
    {
        public static object ShowPublishedOperationEditor(ViewParameters viewParameters)
        {
            var operation = viewParameters.GetParameter<PublishedOperation>("PublishedOperation");
            // Returns the result of the modal editor, which runs in a transaction on the operation
            // labelled "edit entry".
            return FormSpecUtil.ShowDialogInTransaction(new PublishedOperationEditor(operation), operation, "edit entry");
        }

        public static object ShowMergeServicesForm(ViewParameters viewParameters)
        {
            var dialogManager = DIContainer.ServiceLocator.Resolve<IDialogManager>();
            var storageUI = DIContainer.ServiceLocator.Resolve<IStorageUI>();
            var publishedServices = viewParameters.GetParameter<IList<PublishedWebService>>("PublishedServices");
            // Unlike the other dialog here, this one opens no transaction; it returns the dialog
            // manager's result directly.
            return dialogManager.ShowEtoDialog(new MergeServicesForm(publishedServices, storageUI));
        }

        public static object ShowConsumedWebServiceProperties(ViewParameters viewParameters)
        {
            // The key is "ConsumedWebService", while the value must be an ImportedWebService.
            var consumedWebService = viewParameters.GetParameter<ImportedWebService>("ConsumedWebService");
            return PropertiesControl.GetCustomTypeDescriptor(new NamedDocumentPropertyGridForm<ImportedWebService>(consumedWebService), consumedWebService);
        }
    }
}
