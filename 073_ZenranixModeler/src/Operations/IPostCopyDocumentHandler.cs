/*
 * Handles a document after duplication, given the identifier of the document it was copied from.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Operations
{
    [RegisterAll]
    public interface IPostCopyDocumentHandler
    {
        void HandleDuplicatedDocument(INamedDocument document, Identifier originalIdentifier);
    }
}
