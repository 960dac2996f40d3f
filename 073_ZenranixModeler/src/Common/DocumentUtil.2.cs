/*
 * Extension shortcuts that resolve the document view manager from the service locator on every
 * call and forward editing and modal-editor queries for a document to it.
 */
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Common
{
    public static class DocumentUtil
    {
        public static void Edit(this IDocument document, FocusInfo focusInfo = default(FocusInfo), bool isNew = false)
        {
            DIContainer.ServiceLocator.Resolve<IDocumentViewManager>().EditDocument(document, focusInfo, isNew);
        }

        public static bool HasModalEditor(this IDocument document)
        {
            return DIContainer.ServiceLocator.Resolve<IDocumentViewManager>().HasModalEditor(document);
        }
    }
}
