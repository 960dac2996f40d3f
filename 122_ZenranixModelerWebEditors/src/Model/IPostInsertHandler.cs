/*
 * Handlers first claim a document object through CanHandle, then react after it is inserted, told
 * whether it is new.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebEditors.Model;

[RegisterAll]
public interface IPostInsertHandler
{
    bool CanHandle(IDocumentObject documentObject);
    void OnPostInsert(IDocumentObject documentObject, bool isNew);
}
