/*
 * Static view factories for mapping documents, their elements and message structures. Each method
 * reads one object from ViewParameters under a fixed key, which must match the name the caller
 * used. It then either opens a modal dialog and returns its outcome, or returns an editor control
 * or a property descriptor for the caller to host.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.Integration.View
{
    public static class MappingViews
    {
        public static object ShowElementForm(ViewParameters viewParameters)
        {
            var mappingDocument = viewParameters.GetParameter<IMappingDocument>("MappingDocument");
            // The selection dialog runs inside a transaction on the mapping document, labelled
            // "select schema elements"; the editor reset below runs only when this returns true.
            var result = FormSpecUtil.ShowDialogInTransaction(new ElementForm(mappingDocument), mappingDocument, "select schema elements");
            if (result)
            {
                // destroy mapping document editor, to make sure that the new mapping relations will get initialized correctly
                var editor = DIContainer.ServiceLocator.Resolve<ITabbedEditorManager>().ActiveEditor as MappingDocumentEditor;
                // Acts only when the active tab is a MappingDocumentEditor; any other editor, or
                // none, leaves nothing to clear.
                editor?.Clear();
            }
            return result;
        }

        public static object ShowMapAutomaticallyDialog(ViewParameters viewParameters)
        {
            var mappingDocument = viewParameters.GetParameter<IMappingDocument>("MappingDocument");
            var mapAutomaticallySettings = viewParameters.GetParameter<MapAutomaticallySettings>("MapAutomaticallySettings");
            var form = new MapAutomaticallyEditor(mappingDocument, mapAutomaticallySettings);
            // Returns null when the dialog is not confirmed, and otherwise the form's
            // MapAutomaticallySettings, so callers must test for null before reading the settings.
            return !DialogUtils.ShowEtoDialog(form) ? null : form.MapAutomaticallySettings;
        }

        public static object ShowMappingDocumentEditor(ViewParameters viewParameters)
        {
            var mappingDocument = viewParameters.GetParameter<IMappingDocument>("MappingDocument");
            return new MappingDocumentEditor(mappingDocument);
        }

        public static object GetMappingDocumentProperties(ViewParameters viewParameters)
        {
            var mappingDocument = viewParameters.GetParameter<IMappingDocument>("MappingDocument");
            // The direct cast to MappingDocument throws InvalidCastException if another
            // IMappingDocument implementation is passed.
            return PropertiesControl.GetCustomTypeDescriptor(new MappingDocumentProperties((MappingDocument)mappingDocument), mappingDocument);
        }

        public static object GetObjectMappingElementProperties(ViewParameters viewParameters)
        {
            var objectMappingElement = viewParameters.GetParameter<IObjectMappingElement>("ObjectMappingElement");
            // IsImport selects the grid: import elements get ImportMappingElementForm and export
            // elements get ExportMappingElementForm, both bound to the same element.
            return objectMappingElement.IsImport
                ? PropertiesControl.GetCustomTypeDescriptor(new ImportMappingElementForm(objectMappingElement), objectMappingElement)
                : PropertiesControl.GetCustomTypeDescriptor(new ExportMappingElementForm(objectMappingElement), objectMappingElement);
        }

        public static object GetValueMappingElementProperties(ViewParameters viewParameters)
        {
            var valueMappingElement = viewParameters.GetParameter<IValueMappingElement>("ValueMappingElement");
            return PropertiesControl.GetCustomTypeDescriptor(new ValueMappingElementProperties(valueMappingElement), valueMappingElement);
        }

        public static object ShowXmlSchemaEditor(ViewParameters viewParameters)
        {
            var mxXmlSchema = viewParameters.GetParameter<MxXmlSchema>("MxXmlSchema");
            // The width is passed through DpiAware, so it follows the current display scaling.
            return new ModalPropertiesEditorControl(mxXmlSchema, new XmlSchemaEditor(mxXmlSchema)) { Width = DpiUtil.DpiAware(840) };
        }

        public static object ShowJsonStructureEditor(ViewParameters viewParameters)
        {
            var jsonStructure = viewParameters.GetParameter<JsonStructure>("JsonStructure");
            // Same pattern as the XML schema editor, with a width of 830 before DPI scaling.
            return new ModalPropertiesEditorControl(jsonStructure, new JsonStructureEditor(jsonStructure)) { Width = DpiUtil.DpiAware(830) };
        }

        public static object ShowEntityMessageDefinitionEditor(ViewParameters viewParameters)
        {
            var entityMessageDefinition = viewParameters.GetParameter<EntityMessageDefinition>("EntityMessageDefinition");
            // The transaction is opened on the definition's Container, not on the definition
            // itself.
            return FormSpecUtil.ShowDialogInTransaction(new EntityMessageDefinitionEditor(entityMessageDefinition), entityMessageDefinition.Container,
                "Edit message definition");
        }
    }
}
