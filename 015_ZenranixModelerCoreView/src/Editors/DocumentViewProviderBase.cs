/*
 * Base class for document view providers that open one concrete document type, either as a tabbed
 * editor or as a modal editor, as chosen by HasModalEditor. The interface entry points check that
 * flag, cast the IDocument to TDocument and pass it to the protected factory method. A subclass
 * overrides only the factory that matches its flag, because the other one throws
 * NotSupportedException.
 */
using System;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.Editors
{
    public abstract partial class DocumentViewProviderBase<TDocument> : IDocumentViewProvider where TDocument : IDocument
    {
        public Type DocumentType => typeof(TDocument);

        public virtual bool IsEnabled => true;

        public abstract Eto.Drawing.Image EtoIcon { get; }

        public abstract System.Drawing.Image Icon { get; }

        public abstract bool HasModalEditor { get; }

        /// <summary>
        /// The check throws before the cast when the provider is modal. A document that is not a
        /// TDocument fails the cast with InvalidCastException.
        /// </summary>
        ITabbedEditor IDocumentViewProvider.CreateTabbedEditor(IDocument document)
        {
            if (HasModalEditor)
            {
                throw new InvalidOperationException("Attempting to create a tabbed editor for a document with a modal editor."); 
            }
            return CreateTabbedEditor((TDocument) document);
        }

        ModalEditorControl IDocumentViewProvider.CreateModalEditor(IDocument document, FocusInfo focusInfo, bool isNew)
        {
            if (!HasModalEditor)
            {
                throw new InvalidOperationException("Attempting to create a modal editor for a document with a tabbed editor."); 
            }
            return CreateModalEditor((TDocument) document, focusInfo, isNew);
        }

        protected virtual ITabbedEditor CreateTabbedEditor(TDocument document) => throw new NotSupportedException();

        protected virtual ModalEditorControl CreateModalEditor(TDocument document, FocusInfo focusInfo, bool isNew = false) => throw new NotSupportedException();

        public virtual void AfterEditorOpened(IDocument document, bool isNew)
        {
            // no-op
        }
    }
}
