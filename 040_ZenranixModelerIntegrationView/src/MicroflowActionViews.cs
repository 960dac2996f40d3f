/*
 * Opens editors for microflow actions that call services or import and export data, and builds
 * form parts for export targets. Each method reads its object from ViewParameters under a key
 * equal to its type name.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration.View
{
    public static class MicroflowActionViews
    {
        public static object ShowWebServiceCallAction(ViewParameters viewParameters)
        {
            var action = viewParameters.GetParameter<WebServiceCallAction>("WebServiceCallAction");
            // Web service and REST call actions use ShowDialogInTransaction, while the import and
            // export actions below use ShowEtoDialogInTransaction. Each method returns that
            // helper's result, with the action as the subject of the transaction.
            return FormSpecUtil.ShowDialogInTransaction(new WebServiceCallActionForm(action), action, "edit web service call action");
        }

        public static object ShowRestCallAction(ViewParameters viewParameters)
        {
            var action = viewParameters.GetParameter<RestCallAction>("RestCallAction");
            return FormSpecUtil.ShowDialogInTransaction(new RestCallActionForm(action), action, "edit rest call action");
        }

        public static object ShowImportActionForm(ViewParameters viewParameters)
        {
            var action = viewParameters.GetParameter<ImportAction>("ImportAction");
            return FormSpecUtil.ShowEtoDialogInTransaction(new ImportActionForm(action), action, "edit import action");
        }

        public static object ShowExportActionForm(ViewParameters viewParameters)
        {
            var action = viewParameters.GetParameter<ExportAction>("ExportAction");
            return FormSpecUtil.ShowEtoDialogInTransaction(new ExportActionForm(action), action, "edit 'export' action");
        }

        public static object GetFileDocumentExportForm(ViewParameters viewParameters)
        {
            var fileDocumentExport = viewParameters.GetParameter<FileDocumentExport>("FileDocumentExport");
            // These two return a form part without opening a dialog or a transaction.
            return new FileDocumentExportFormPart(fileDocumentExport);
        }

        public static object GetVariableExportForm(ViewParameters viewParameters)
        {
            var variable = viewParameters.GetParameter<VariableExport>("VariableExport");
            return new VariableExportFormPart(variable);
        }
    }
}
