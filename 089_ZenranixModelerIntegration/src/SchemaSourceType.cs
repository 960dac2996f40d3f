/*
 * Sources a schema can come from, each with a display Description; GenericMappingSource is
 * labelled "Mapping source".
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
	public enum SchemaSourceType
	{
		[Description("XML schema")]
		XmlSchema,

		[Description("Web service operation")]
		WebServiceOperation,

		[Description("JSON structure")]
		JsonStructure,

		[Description("Message definition")]
		MessageDefinition,

		[Description("Mapping source")]
		GenericMappingSource
	}
}
