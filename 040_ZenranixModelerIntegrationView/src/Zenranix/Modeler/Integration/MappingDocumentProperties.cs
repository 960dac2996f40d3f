/*
 * Fills the properties pane for a mapping document with up to four groups of controls: Behavior,
 * Web Service Operation, XML Schema and, for import documents, JSON Structure. The document is
 * type-tested against ImportMapping and ExportMapping, and those tests decide which extra controls
 * appear. Each control reads its value through a Get lambda, and only the subtransaction and
 * empty-value controls write back through Set.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.PropertyGrid;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Provides properties for the properties pane in the Model modeler for an instance of <see cref="T:Zenranix.Modeler.Integration.MappingDocument" />.
	/// </summary>
	/// <seealso cref="T:Zenranix.Modeler.Integration.MappingDocument" />
	/// <seealso cref="T:Zenranix.Modeler.Common.NamedDocumentPropertyGridForm" />
	internal class MappingDocumentProperties : NamedDocumentPropertyGridForm<MappingDocument>
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Zenranix.Modeler.Integration.MappingDocumentProperties" /> class.
        /// </summary>
        /// <param name="mappingDocument">The mapping document.</param>
        public MappingDocumentProperties(MappingDocument mappingDocument) : base(mappingDocument)
		{
		}

		/// <summary>
		/// Collects the controls.
		/// </summary>
		/// <param name="grp">The group used to add controls.</param>
		/// <param name="uiForm">The UI form.</param>
		public override void CollectControls([NotNull] IGroup grp, IUIFrameworkForm uiForm)
		{
			// The base controls are collected first, so they appear above the groups added here.
			base.CollectControls(grp, uiForm);
            // The `as` cast yields null when the document is not an import mapping, and that null
            // hides the import-only controls below.
            var importMapping = document as ImportMapping;

			// Behavior
			GroupBoxSpec behaviorGroup = GroupUtil.AddGroupBox(grp, "Behavior");
            if (importMapping != null)
            {
                // Choosing "Yes" writes true to UseSubtransactionsForMicroflows and "No" writes
                // false.
                GroupUtil.AddRadioButtonsBool(behaviorGroup, "Use subtransactions", "Yes", "No")
                    .Get(() => importMapping.UseSubtransactionsForMicroflows)
                    .Set(v => importMapping.UseSubtransactionsForMicroflows = v);
            }
            // This box has a getter and no setter, so it only displays the parameter types,
            // rendered through ToString.
            GroupUtil.AddTextBox(behaviorGroup, "Parameter data type").Get(() => document.ParameterDataTypes.ToString());
            if (importMapping != null)
                GroupUtil.AddTextBox(behaviorGroup, "Return type").Get(() => importMapping.ReturnType);
            var exportMapping = document as ExportMapping;
            // Both checks are needed: an export mapping with EnableNullValueOption false gets no
            // "Send empty values" combo box.
            if (exportMapping != null && exportMapping.EnableNullValueOption)
            {
                GroupUtil.AddComboBoxEnum<NullValueOption>(behaviorGroup, "Send empty values")
                    .Get(() => exportMapping.NullValueOption)
                    .Set(v => exportMapping.NullValueOption = v);
            }

            // Web Service Operation
            GroupBoxSpec operationsGroup = GroupUtil.AddGroupBox(grp, "Web Service Operation");
            // A missing web service shows an empty string rather than dereferencing null.
            GroupUtil.AddTextBox(operationsGroup, "Web service")
				.Get(() => document.ImportedWebService == null ? string.Empty : document.ImportedWebService.Name);
			GroupUtil.AddTextBox(operationsGroup, "Service name")
				.Get(() => document.ServiceName);
			GroupUtil.AddTextBox(operationsGroup, "Operation name")
				.Get(() => document.OperationName);
            // When the document is not an export mapping, `?.` turns the whole test into null. The
            // parameter name row then appears only for export mappings that have an
            // ImportedWebServiceId.
            if (((MappingDocument)exportMapping)?.ImportedWebServiceId != null)
            {
            GroupUtil.AddTextBox(operationsGroup, "Parameter name")
                .Get(() => exportMapping.DisplayParameterName);
            }
            // XML Schema
			GroupBoxSpec xmlSchemaGroupBox = GroupUtil.AddGroupBox(grp, "XML Schema");
            // As with the web service box, a missing schema shows as an empty string.
            GroupUtil.AddTextBox(xmlSchemaGroupBox, "XML Schema")
				.Get(() => document.MxXmlSchema == null ? string.Empty : document.MxXmlSchema.Name);
			GroupUtil.AddTextBox(xmlSchemaGroupBox, "Start at")
				.Get(() => document.RootElementName);

			// Json Structure
if(document.IsImport)
	{			
			// This group is added only when IsImport is true, so export documents show no JSON
			// structure box.
			var jsonGroupBox = GroupUtil.AddGroupBox(grp, "JSON Structure");
            GroupUtil.AddTextBox(jsonGroupBox, "JSON Structure")
				.Get(() => document.JsonStructure == null ? string.Empty : document.JsonStructure.Name);
}			
		}
    }
}
