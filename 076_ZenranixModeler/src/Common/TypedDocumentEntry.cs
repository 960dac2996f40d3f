/*
 * Find-documents entry that accepts only documents of type TDocument and carries a display name
 * and a fixed column list. The interface Match rejects other types, then defers to the virtual
 * Match, which subclasses can override to narrow the set further; by default every TDocument
 * matches.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Common
{
	// common/Find/FindXPaths/TypedDocumentEntry.cs
	public class TypedDocumentEntry<TDocument> : IFindDocumentsEntry where TDocument : class, IDocument
	{
		public TypedDocumentEntry(LocalizableString name, IEnumerable<FindDocumentColumn> columns)
		{
			Name = name;
			Columns = columns.ToList();
		}

		public LocalizableString Name { get; private set; }
		public IEnumerable<FindDocumentColumn> Columns { get; private set; }

		bool IFindDocumentsEntry.Match(IDocument document)
		{
			var typedDocument = document as TDocument;
			if (typedDocument == null)
			{
				return false;
			}
			return Match(typedDocument);
		}

		protected virtual bool Match(TDocument document)
		{
			return true;
		}
	}
}
