namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// The kind of structure a mapping reads or writes.
	/// </summary>
	public enum MappingType
	{
		Xml,
		Json,
		Entity,
		RestMessageTemplate,

		// The kinds the element tree control (040) is shown for, which its editors pass under this name.
		EntityToElement,
		ElementToEntity,
		Operation,
		XmlSchema,
		ExportMappingToJson,
		Import,
		InternalMessageDefinition,
		DomainModel
	}
}
