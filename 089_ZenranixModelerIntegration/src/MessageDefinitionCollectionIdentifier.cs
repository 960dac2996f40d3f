/*
 * Identifies a message definition collection by its module identifier and name. All logic is
 * inherited from the generic named-document base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration;

public class MessageDefinitionCollectionIdentifier : NamedDocumentIdentifier<MessageDefinitionCollectionIdentifier, MessageDefinitionCollection>
{
    public MessageDefinitionCollectionIdentifier(ModuleIdentifier moduleIdentifier, string name) : base(moduleIdentifier, name)
    {
    }
}
