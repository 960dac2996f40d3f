/*
 * Builds the property grid for a mapping document in the groups Common, Behavior, Web service
 * operation, XML Schema, JSON structure and Message definition. Rows bound with both Get and Set
 * write edits back to the document, while rows with only Get just show a value. Some rows depend
 * on the document's concrete type. The subtransaction choice and return type appear only for an
 * ImportMapping, and the empty-value option only for an ExportMapping with EnableNullValueOption
 * set. The parameter name appears only for an ExportMapping linked to an imported web service.
 */
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataHub;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

// ReSharper disable once CheckNamespace
namespace Zenranix.Modeler.Integration.View
{
	internal class MappingDocumentProperties : NamedDocumentPropertyGridForm<MappingDocument>
	{
		public MappingDocumentProperties(MappingDocument mappingDocument) : base(mappingDocument)
		{
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			GroupBoxSpec groupBox = grp.AddGroupBox("Common");
			groupBox.AddTextBox("Name", null, true).Get(() => document.Name);
			groupBox.AddTextBox("Public name", null, true).Get(() => document.PublicName).Set(v => document.PublicName = v);
			groupBox.AddTextBox("Documentation", null, true).Get(() => document.Documentation).Set(v => document.Documentation = v).SetEditorType(typeof(StringEditor));
			
			// Null when the document is not an ImportMapping; both import-only rows test this.
			var importMapping = document as ImportMapping;
			var behavior = grp.AddGroupBox("Behavior");
			if (importMapping != null)
			{
				behavior.AddRadioButtonsBool("Use subtransactions","Yes","No", false,null,0).Get(() => importMapping.UseSubtransactionsForMicroflows).Set(v => importMapping.UseSubtransactionsForMicroflows = v);
			}
			// The parameter data types are shown as text through ToString.
			behavior.AddTextBox("Parameter data type", null, true).Get(() => document.ParameterDataTypes.ToString());
			if (importMapping != null)
			{
				behavior.AddTextBox("Return type", null, true).Get(() => importMapping.ReturnType);
			}

			var exportMapping = document as ExportMapping;
			if (exportMapping != null && exportMapping.EnableNullValueOption)
			{
				behavior.AddComboBoxEnum<NullValueOption>("Send empty values").Get(() => exportMapping.NullValueOption).Set(v => exportMapping.NullValueOption = v);
			}

			GroupBoxSpec groupBoxWebServiceOperation = grp.AddGroupBox("Web service operation");
			// The ?. operator gives null instead of throwing when no web service is referenced.
			groupBoxWebServiceOperation.AddTextBox("Web service", null, true).Get(() => document.ImportedWebService?.Name);
			groupBoxWebServiceOperation.AddTextBox("Service name", null, true).Get(() => document.ServiceName);
			groupBoxWebServiceOperation.AddTextBox("Operation name", null, true).Get(() => document.OperationName);
			// The cast and ?. give null whenever the document is not an ExportMapping, so this row
			// needs both an export mapping and a set ImportedWebServiceId.
			if (((MappingDocument) exportMapping)?.ImportedWebServiceId != null)
			{
				groupBoxWebServiceOperation.AddTextBox("Parameter name", null, true).Get(() => exportMapping.DisplayParameterName);
			}
			GroupBoxSpec groupBoxXmlSchema = grp.AddGroupBox("XML Schema");
			groupBoxXmlSchema.AddTextBox("XML Schema", null, true).Get(() => document.MxXmlSchema?.Name);
			groupBoxXmlSchema.AddTextBox("Start at", null, true).Get(() => document.RootElementName);
			grp.AddGroupBox("JSON structure").AddTextBox("JSON structure", null, true).Get(() => document.JsonStructure?.Name);
			grp.AddGroupBox("Message definition").AddTextBox("Message definition", null, true).Get(() => document.MessageDefinitionId?.Name);
		}
	}
}
