using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration;

public interface IMappingSource : IIdentifiable, IRenameableObject
{
    /// <summary>
    /// Exposes the typed identifier through IIdentifiable. Null when it isn't a Common.Identifier.
    /// </summary>
    Common.Identifier IIdentifiable.Identifier => Identifier as Zenranix.Modeler.Common.Identifier;

    new IMappingSourceIdentifier Identifier { get; }

    Element RootElement { get; }

    MappingSourceDocument Document { get; }

    MappingSourceReference ToMappingSourceReference();
}

public interface IMappingSourceIdentifier : IIdentifier
{
    INamedDocumentIdentifier DocumentId { get; }

    /// <summary>
    /// A source named Order in document Shop gives "'Order' in 'Shop'".
    /// </summary>
    string DisplayName => $"'{Name}' in '{DocumentId.Name}'";
}
