using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Uniquely identifies an XML schema. XML schema names are stored in the XML schema folder of the project.
	/// </summary>
	[UIName("XML schema")]
	public class XmlSchemaIdentifier : NamedDocumentIdentifier<XmlSchemaIdentifier, MxXmlSchema>
	{
		/// <summary>
		/// Creates a new instance of the <see cref="XmlSchemaIdentifier"/> class.
		/// </summary>
		/// <param name="moduleIdentifier">The module identifier.</param>
		/// <param name="xmlSchemaName">The XML schema name which uniquely identifies this XML schema within its module.</param>
		public XmlSchemaIdentifier(ModuleIdentifier moduleIdentifier, string xmlSchemaName)
			: base(moduleIdentifier, xmlSchemaName)
		{
		}
	}
}
