/*
 * Immutable event data for a change to a document's contents, carrying the document, whether only
 * visual aspects changed, and the ChangeSource.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Core {
    public class DocumentContentsChangedEventArgs : EventArgs {
        public DocumentContentsChangedEventArgs(IDocumentBase document, bool onlyVisualChanges, ChangeSource source) {
            Document = document;
            OnlyVisualChanges = onlyVisualChanges;
            Source = source;
        }

        public IDocumentBase Document { get; }

        public bool OnlyVisualChanges { get; }

        public ChangeSource Source { get; }
    }
}
