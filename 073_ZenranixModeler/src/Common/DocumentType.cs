/*
 * Base class for the document type of a document class T. Type is typeof(T), and by default a
 * running project may not be updated after changes; subclasses supply Name.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Common
{
	public abstract class DocumentType<T> : IDocumentType where T : IDocument
	{
		public abstract LocalizableString Name { get; }

		public Type Type => typeof(T);

		public virtual bool AllowUpdatingRunningProject(IProject project, IEnumerable<Guid> changedDocumentsIDs, bool documentsWereDeleted)
		{
			return false;
		}
	}
}
