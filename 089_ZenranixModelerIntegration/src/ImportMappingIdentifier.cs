/*
 * Identifier for an import mapping by module and name; the constructor passes both straight to the
 * generic named-document identifier base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [UIName("Import mapping")]
    public class ImportMappingIdentifier : NamedDocumentIdentifier<ImportMappingIdentifier, ImportMapping>
    {
        public ImportMappingIdentifier(ModuleIdentifier moduleIdentifier, string xmlMappingName)
            : base(moduleIdentifier, xmlMappingName)
        {
        }
    }
}
