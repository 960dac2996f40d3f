/*
 * Registers export mappings as a named document type in the resources category, with display name
 * "Export mapping". It also defines the identifier type that pairs a module identifier with a
 * mapping name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class ExportMappingDocumentType : NamedDocumentType<ExportMapping>
    {
        public override LocalizableString Name => "Export mapping";

        public override INamedDocumentCategory Category => DocumentTypeRegistry.ResourcesCategory;

        /// <summary>
        /// Builds the same module-plus-name identifier that ExportMapping.Identifier returns.
        /// </summary>
        public override Identifier CreateIdentifier(IModule module, string name)
        {
            return new ExportMappingIdentifier(module.Identifier, name);
        }
    }

    [UINameAttribute("Export mapping")]
    public class ExportMappingIdentifier : NamedDocumentIdentifier<ExportMappingIdentifier, ExportMapping>
    {
        public ExportMappingIdentifier(ModuleIdentifier moduleIdentifier, string mappingName)
            : base(moduleIdentifier, mappingName)
        { }
    }
}
