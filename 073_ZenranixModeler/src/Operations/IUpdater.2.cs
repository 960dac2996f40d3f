/*
 * Applies an action to documents under an undo description, either generically to many documents
 * or to a single one. It also saves documents, and every method accepts optional progress
 * reporting.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Operations
{
    using System.Collections.Generic;

    public interface IUpdater
    {
        /// <summary>
        /// save defaults to true, and action is marked InstantHandle, so it is not kept after the
        /// call.
        /// </summary>
        void UpdateDocuments<TDocument>(string what, IEnumerable<TDocument> documents, string undoDescription, [InstantHandle] Action<TDocument> action, bool save = true, IProgressInfo info = null) where TDocument : IDocument;
        
        void UpdateDocument(IDocument document, string undoDescription, Action action, IProgressInfo info = null);

        void SaveDocuments(IEnumerable<IDocument> documents, IProgressInfo info = null);
    }
}
