namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Editors and forms that integration elements can open.
	/// </summary>
	public enum ViewType
	{
		ElementForm,
		MappingDocumentProperties,
		ObjectMappingElementProperties,
		ValueMappingElementProperties,
		EntityMessageDefinitionEditor,
		FileDocumentExportForm,
		VariableExportForm,
		ImportMappingParameterType,
		ImportMappingParameterValue,
		ExportMappingParameterType,
		ExportMappingParameterValue
	}
}
