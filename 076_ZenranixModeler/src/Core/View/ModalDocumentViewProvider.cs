/*
 * Base provider for documents that are edited only in a modal dialog. It claims the exact type
 * TDocument, has the subclass build a properties spec, and passes both to the modal editor UI,
 * returning its result.
 */
using Zenranix.Modeler.Common;
using System;

namespace Zenranix.Modeler.Core.View
{
    public abstract class ModalDocumentViewProvider<TDocument> : IDocumentViewProvider
        where TDocument : IDocument
    {
        private readonly IModalEditorUI modalEditorUI;

        protected ModalDocumentViewProvider(IModalEditorUI modalEditorUI)
        {
            this.modalEditorUI = modalEditorUI;
        }

        public Type DocumentType => typeof(TDocument);

        public bool HasModalEditor => true;

        protected abstract IModalPropertiesSpec CreatePropertiesSpec(TDocument document);

        public bool ShowModalEditor(IDocumentBase document, FocusInfo focusInfo)
        {
            // The cast throws InvalidCastException if the document is not a TDocument;
            // DocumentViewManager matches providers by exact type before calling here.
            var propertiesSpec = this.CreatePropertiesSpec((TDocument)document);
            return this.modalEditorUI.ShowModalEditor((IDocument)(TDocument)document, propertiesSpec, focusInfo);
        }

        ITabbedEditor IDocumentViewProvider.CreateTabbedEditor(IDocumentBase document)
        {
            // Tabbed editing is not supported; DocumentViewManager does not take the tabbed path
            // when HasModalEditor is true.
            throw new NotSupportedException();
        }
    }
}
