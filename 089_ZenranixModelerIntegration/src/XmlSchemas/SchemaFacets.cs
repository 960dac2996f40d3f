/*
 * Facets restricting a schema value; the one concrete kind carries a maximum length.
 */
using System.Diagnostics;

namespace Zenranix.Modeler.Integration.XmlSchemas
{
    [DebuggerDisplay("SchemaFacet {QualifiedName}")]
    public abstract class SchemaFacet
    {
    }

    public class MaxLengthSchemaFacet : SchemaFacet
    {
        public int MaxLength { get; set; }
    }
}
