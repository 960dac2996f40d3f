/*
 * Base for view providers whose documents open only in tabs. It reports TDocument as the handled
 * type and says there is no modal editor. It also forwards the untyped CreateTabbedEditor to the
 * typed abstract one.
 */
using System;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.Editors
{
    public abstract class TabbedDocumentViewProviderBase<TDocument> : IDocumentViewProvider 
        where TDocument : IDocumentBase
    {
        protected abstract ITabbedEditor CreateTabbedEditor(TDocument document);

        public Type DocumentType => typeof(TDocument);
        public bool HasModalEditor => false;

        ITabbedEditor IDocumentViewProvider.CreateTabbedEditor(IDocumentBase document)
        {
            // The cast throws InvalidCastException if the document is not a TDocument.
            return CreateTabbedEditor((TDocument)document);
        }

        /// <summary>
        /// HasModalEditor is false, so this method always throws.
        /// </summary>
        bool IDocumentViewProvider.ShowModalEditor(IDocumentBase document, FocusInfo focusInfo)
        {
            throw new NotSupportedException();
        }
    }
}
