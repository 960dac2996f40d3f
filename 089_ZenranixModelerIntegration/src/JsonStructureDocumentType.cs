/*
 * Registers JSON structures as a named document type in the resources category. Identifiers are
 * built from the module's identifier and the document name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration;

[Service]
public class JsonStructureDocumentType : NamedDocumentType<JsonStructure>
{
    public override LocalizableString Name => "JSON structure";

    public override INamedDocumentCategory Category => DocumentTypeRegistry.ResourcesCategory;

    public override Zenranix.Modeler.Common.Identifier CreateIdentifier(IModule module, string name)
    {
        return new JsonStructureIdentifier(module.Identifier, name);
    }
}
