/*
 * Holds one attribute declaration from a parsed schema: its qualified name, primitive type and use
 * setting.
 */
using System.Diagnostics;
using System.Xml;

namespace Zenranix.Modeler.Integration.XmlSchemas
{
    [DebuggerDisplay("SchemaAttribute {QualifiedName}")]
    public class SchemaAttribute
    {
        public XmlQualifiedName XmlQualifiedName {get; set; }
        public XmlPrimitiveType Type{get; set; }
        public SchemaAttributeUse Use{get; set; }
    }
}
