/*
 * Handles every inserted document object, new or not, by passing it to PostInsertUtils.PostInsert.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebEditors.Model;

[Service]
public class CorePostInsertHandler : IPostInsertHandler
{
    public bool CanHandle(IDocumentObject documentObject) => true;

    public void OnPostInsert(IDocumentObject documentObject, bool isNew)
    {
        PostInsertUtils.PostInsert(documentObject);
    }
}
