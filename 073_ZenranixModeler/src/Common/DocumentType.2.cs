/*
 * An abstract document type that also supplies icons and an editor control. Edit asks the GUI to
 * open the document and passes a factory that casts the document to T and builds the editor when
 * the GUI calls it.
 */
using System.Windows.Forms;
using Eto.Drawing;

namespace Zenranix.Modeler.Common
{
    public abstract class DocumentType<T> : DocumentTypeNoView<T>, IDocumentTypeView
        where T : IDocument
    {
        public abstract Image EtoIcon { get; }
        public abstract System.Drawing.Image Icon { get; }
        public abstract bool HasModalEditor { get; }

        protected abstract Control CreateEditor(T document);

        public virtual void Edit(IDocument document, FocusInfo focusInfo, bool isNew = false)
        {
            ModelerGui.Instance.EditDocument(document, () => CreateEditor(document), focusInfo);
        }

        private Control CreateEditor(IDocument document)
        {
            // Throws InvalidCastException if the document is not a T.
            return CreateEditor((T)document);
        }
    }
}
