/*
 * Registers message definition collections as a named document type in the page resources
 * category. CreateIdentifier returns the MessageDefinitionCollectionIdentifier that the
 * collection's Identifier property casts to.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.IntegrationOverview;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration;

[Service]
public class MessageDefinitionCollectionDocumentType : NamedDocumentType<MessageDefinitionCollection>
{
    public override Zenranix.Modeler.Common.Identifier CreateIdentifier(IModule module, string name)
    {
        return new MessageDefinitionCollectionIdentifier(module.Identifier, name);
    }

    public override LocalizableString Name => "Message definitions";

    public override INamedDocumentCategory Category => DocumentTypeRegistry.PageResourcesCategory;
}
