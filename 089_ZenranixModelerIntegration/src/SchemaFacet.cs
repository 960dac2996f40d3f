/*
 * Abstract base for schema facets, shown in the debugger by qualified name.
 */
using System.Diagnostics;

namespace Zenranix.Modeler.Integration
{
    [DebuggerDisplay("SchemaFacet {QualifiedName}")]
    public abstract class SchemaFacet : ISchemaFacet
    {
        protected SchemaFacet()
        {
        }
    }
}
