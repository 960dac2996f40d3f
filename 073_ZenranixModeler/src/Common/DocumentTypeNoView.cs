/*
 * Abstract description of a document type that has no editor view, tied to the document class T.
 * LowerName lower-cases Name invariantly, and LowerNamePlural appends "s", so "Page" gives "page"
 * and "pages". Find-document columns are gathered by letting subclasses fill a new collector on
 * each call.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Common
{
    public abstract class DocumentTypeNoView<T> : IDocumentType where T : IDocument
    {
        public abstract string Name { get; }

        Zenranix.Modeler.Internationalization.LocalizableString IDocumentType.Name => Name;

        public Type Type { get { return typeof(T); } }
        public virtual Type InterfaceType => null;

        public virtual string LowerName => Name.ToLowerInvariant();

        protected string LowerNamePlural => LowerName + "s";

        protected IEnumerable<FindDocumentColumn> GetFindDocumentColumns()
        {
            var collector = new FindDocumentColumnCollector<T>();
            CollectFindDocumentColumns(collector);
            return collector.Columns;
        }

        protected virtual void CollectFindDocumentColumns(FindDocumentColumnCollector<T> collector)
        {
        }

        public virtual bool AllowUpdatingRunningProject(IProject project, IEnumerable<Guid> changedDocumentsIDs, bool documentsWereDeleted)
        {
            // By default no running project may be updated; subclasses override this to allow it
            // for their documents.
            return false;
        }
    }
}
