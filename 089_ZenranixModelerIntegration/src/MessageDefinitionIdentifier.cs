/*
 * Identifies a message definition by its parent collection's identifier and its own name.
 * FromString parses a stored text whose parts are a module identifier followed by a collection
 * identifier. Lookups by name are scoped to the definitions of the parent collection.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration;

public class MessageDefinitionIdentifier : IdentifierWithParent<MessageDefinitionIdentifier, MessageDefinition, MessageDefinitionCollection>
{
    public MessageDefinitionIdentifier(MessageDefinitionCollectionIdentifier messageDefinitionCollectionId, string name) : base(messageDefinitionCollectionId, name)
    {
    }

    [FromStorage]
    public static new MessageDefinitionIdentifier FromString(string text)
    {
        return FromString<MessageDefinitionIdentifier>(text, typeof(Projects.ModuleIdentifier), typeof(MessageDefinitionCollectionIdentifier));
    }

    protected override IEnumerable<MessageDefinition> GetObjectsInSameScope(MessageDefinitionCollection parent)
    {
        return parent.MessageDefinitions;
    }
}
