/*
 * Immutable record pairing the identifier renames with the documents those renames affect.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core
{
    public record IdentifiableRenamedEventArgs(
        IEnumerable<IdentifierRename> RenamedIdentifiers,
        IEnumerable<IDocumentBase> AffectedDocuments);
}
