/*
 * Base class for find-documents entries bound to one document type. The explicit
 * IFindDocumentsEntry.Match rejects documents of any other type and passes the rest, already
 * typed, to the overridable Match, which accepts all of them by default.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Inherit from this class to implement an entry that operates on a fixed IDocument type.
    /// </summary>
    public class TypedDocumentEntry<TDocument> : IFindDocumentsEntry where TDocument : class, IDocument
    {
        public TypedDocumentEntry(string name, IEnumerable<FindDocumentColumn> columns)
        {
            Name = name;
            // ToList copies the columns, so later changes to the passed sequence do not show up
            // here.
            Columns = columns.ToList();
        }

        public string Name { get; private set; }
        public IEnumerable<FindDocumentColumn> Columns { get; private set; }

        bool IFindDocumentsEntry.Match(IDocument document)
        {
            if (!(document is TDocument entity))
            {
                return false;
            }

            return Match(entity);
        }

        public virtual void CollectControls(IGroup grp)
        {
        }
        protected virtual bool Match(TDocument document)
        {
            return true;
        }
    }
}
