/*
 * Defines what a mapping can draw from: a renameable, identifiable object with a root element and
 * an owning document. Its identifier also carries the document's id and a display name.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration;

public interface IMappingSource : IIdentifiable, IRenameableObject
{
    new IMappingSourceIdentifier Identifier { get; }

    Element RootElement { get; }

    MappingSourceDocument Document { get; }

    MappingSourceReference ToMappingSourceReference();
}

public interface IMappingSourceIdentifier : IIdentifier
{
    INamedDocumentIdentifier DocumentId { get; }

    string DisplayName { get; }
}
