/*
 * Extension shortcuts that resolve IDocumentViewManager on each call, either to open a document's
 * editor with focus information or to ask whether the document has a modal editor.
 */
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Common
{
	public static class DocumentUtil
	{
		public static void ObsoleteEdit(this IDocument document, FocusInfo focusInfo = default(FocusInfo))
		{
			DIContainer.ServiceLocator.ObsoleteResolve<IDocumentViewManager>().EditDocument(document, focusInfo);
		}

		public static bool ObsoleteHasModalEditor(this IDocument document)
		{
			return DIContainer.ServiceLocator.ObsoleteResolve<IDocumentViewManager>().HasModalEditor(document);
		}
	}
}
