/*
 * Identifies an MxXmlSchema document by its module and schema name; the attribute labels it "XML
 * schema" in the UI.
 */
using System.Xml.Schema;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.XmlSchemas
{
	[UINameAttribute("XML schema", "XML schema")]
	public class XmlSchemaIdentifier : NamedDocumentIdentifier<XmlSchemaIdentifier, MxXmlSchema>
	{
        public XmlSchemaIdentifier(ModuleIdentifier moduleIdentifier, string xmlSchemaName)
            : base(moduleIdentifier, xmlSchemaName)
        {}
    }
}
