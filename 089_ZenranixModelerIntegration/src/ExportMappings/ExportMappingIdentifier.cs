/*
 * Identifies an export mapping by module identifier and mapping name; the generic base ties the
 * identifier to ExportMapping, and the attribute supplies its two UI name forms.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ExportMappings
{
    /// <summary>
    /// XML mapping identifier.
    /// </summary>
    [UINameAttribute("Domain-to-XML mapping", "domain-to-XML mapping")]
    public class ExportMappingIdentifier : NamedDocumentIdentifier<ExportMappingIdentifier, ExportMapping>
    {
        public ExportMappingIdentifier(ModuleIdentifier moduleIdentifier, string mappingName) : base(moduleIdentifier, mappingName)
        {
        }
    }
}
