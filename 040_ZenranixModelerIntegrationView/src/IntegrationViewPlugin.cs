/*
 * Registers this assembly's integration views with ViewFactory when the plugin is initialized.
 * Each ViewType is bound once to a static method of the view classes. Each method takes
 * ViewParameters and returns an object, which may be a dialog result, an editor control or a
 * property descriptor, and callers request it by ViewType.
 */
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    [Service]
    internal class IntegrationViewPlugin : PluginBase<IntegrationViewPlugin>
    {
        /// <summary>
        /// Init is the plugin entry point; these views can be requested from ViewFactory only after
        /// it has run.
        /// </summary>
        public override void Init() => RegisterViews();

        private void RegisterViews()
        {
            // Property grid descriptors for published OData and REST services.
            ViewFactory.RegisterView(ViewType.PublishedODataServiceProperties, RestServiceViews.GetPublishedODataServiceCustomProperties);
            ViewFactory.RegisterView(ViewType.PublishedRestServiceProperties, RestServiceViews.GetPublishedRestServiceCustomProperties);

            // Web service views: the operation editor and merge form open modal dialogs, while the
            // consumed service entry returns property descriptors.
            ViewFactory.RegisterView(ViewType.PublishedOperationEditor, WebServiceViews.ShowPublishedOperationEditor);
            ViewFactory.RegisterView(ViewType.MergeServicesForm, WebServiceViews.ShowMergeServicesForm);
            ViewFactory.RegisterView(ViewType.ConsumedWebServiceProperties, WebServiceViews.ShowConsumedWebServiceProperties);

            ViewFactory.RegisterView(ViewType.ConsumedODataServiceProperties, RestServiceViews.ShowConsumedODataServiceProperties);

            // Mapping dialogs and the mapping document editor control.
            ViewFactory.RegisterView(ViewType.MappingDocumentElementForm, MappingViews.ShowElementForm);
            ViewFactory.RegisterView(ViewType.MapAutomaticallyForm, MappingViews.ShowMapAutomaticallyDialog);
            ViewFactory.RegisterView(ViewType.MappingEditor, MappingViews.ShowMappingDocumentEditor);

            // Property descriptors for mapping documents and their object and value elements.
            ViewFactory.RegisterView(ViewType.MappingDocumentProperties, MappingViews.GetMappingDocumentProperties);
            ViewFactory.RegisterView(ViewType.ObjectMappingElementProperties, MappingViews.GetObjectMappingElementProperties);
            ViewFactory.RegisterView(ViewType.ValueMappingElementProperties, MappingViews.GetValueMappingElementProperties);

            // Structure editors; the first two return controls, while the message definition
            // editor opens a dialog.
            ViewFactory.RegisterView(ViewType.XmlSchemaEditor, MappingViews.ShowXmlSchemaEditor);
            ViewFactory.RegisterView(ViewType.JsonStructureEditor, MappingViews.ShowJsonStructureEditor);
            ViewFactory.RegisterView(ViewType.EntityMessageDefinitionEditor, MappingViews.ShowEntityMessageDefinitionEditor);

            // Microflow action editors; each opens a modal dialog inside a transaction on the
            // action.
            ViewFactory.RegisterView(ViewType.WebServiceCallActionEditor, MicroflowActionViews.ShowWebServiceCallAction);
            ViewFactory.RegisterView(ViewType.RestCallActionEditor, MicroflowActionViews.ShowRestCallAction);
            ViewFactory.RegisterView(ViewType.ImportActionEditor, MicroflowActionViews.ShowImportActionForm);
            ViewFactory.RegisterView(ViewType.ExportActionEditor, MicroflowActionViews.ShowExportActionForm);

            // Export target form parts, returned without being shown.
            ViewFactory.RegisterView(ViewType.ExportFileDocumentForm, MicroflowActionViews.GetFileDocumentExportForm);
            ViewFactory.RegisterView(ViewType.ExportVariableForm, MicroflowActionViews.GetVariableExportForm);

            // Parameter type and value views for import and export mappings.
            ViewFactory.RegisterView(ViewType.ImportMappingParameterTypeForm, ParameterTypeViews.GetImportMappingParameterTypeView);
            ViewFactory.RegisterView(ViewType.ImportMappingParameterValueForm, ParameterTypeViews.GetImportMappingParameterValueView);
            ViewFactory.RegisterView(ViewType.ExportMappingParameterTypeForm, ParameterTypeViews.GetExportMappingParameterTypeView);
            ViewFactory.RegisterView(ViewType.ExportMappingParameterValueForm, ParameterTypeViews.GetExportMappingParameterValueView);
        }
    }
}
