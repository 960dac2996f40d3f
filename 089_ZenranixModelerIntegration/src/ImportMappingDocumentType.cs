/*
 * Registers import mappings as a named document type: it supplies the display name, files them
 * under the resources category, and builds an ImportMappingIdentifier from a module and a name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class ImportMappingDocumentType : NamedDocumentType<ImportMapping>, IImportMappingDocumentType
    {
        public override LocalizableString Name
        {
            get { return "Import mapping"; }
        }

        public override INamedDocumentCategory Category => DocumentTypeRegistry.ResourcesCategory;

        public override Identifier CreateIdentifier(IModule module, string name)
        {
            return new ImportMappingIdentifier(module.Identifier, name);
        }
    }
}
