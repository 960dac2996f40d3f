/*
 * Identifies an ImportMapping by the identifier of its module together with its name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ImportMappings
{
    [UINameAttribute("XML-to-domain mapping", "XML-to-domain mapping")]
    public class ImportMappingIdentifier : NamedDocumentIdentifier<ImportMappingIdentifier, ImportMapping>
    {
        public ImportMappingIdentifier(ModuleIdentifier moduleIdentifier, string xmlMappingName) : base(moduleIdentifier, xmlMappingName)
        { }
    }
}
