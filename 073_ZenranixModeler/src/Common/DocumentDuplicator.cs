/*
 * Duplicates a named document into a target folder. The copier makes the copy, then every
 * post-copy handler is given the copy and the original's identifier, then the file content is
 * duplicated, and finally the copy is added to the folder. The order matters: the copy is
 * registered in the folder only after handlers and file content have dealt with it.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Common
{
	[Service]
	public class DocumentDuplicator : IDocumentDuplicator
	{
		private readonly ICopier copier;
		private readonly IFileContentDuplicator fileContentDuplicator;
		private readonly IEnumerable<IPostCopyDocumentHandler> postCopyHandlers;

		public DocumentDuplicator(ICopier copier, IFileContentDuplicator fileContentDuplicator, IEnumerable<IPostCopyDocumentHandler> postCopyHandlers)
		{
			this.copier = copier;
			this.fileContentDuplicator = fileContentDuplicator;
			this.postCopyHandlers = postCopyHandlers;
		}

		public INamedDocument DuplicateDocument(INamedDocument document, IFolder targetFolder, bool raiseEvents = true, IProgressInfo? info = null)
		{
			// The original's identifier is read before copying so that each handler can relate the
			// new document to the one it came from.
			var oldIdentifier = document.Identifier;
			var newDocument = copier.MakeCopy(document, targetFolder);

			foreach(var handler in postCopyHandlers)
				handler.HandleDuplicatedDocument(newDocument, oldIdentifier);

			fileContentDuplicator.UpdateFileSystemForDuplicate(document, newDocument);

			// raiseEvents is passed to two of the AddDocument flags, so a caller can add the copy
			// without raising events.
			targetFolder.AddDocument(newDocument, true, raiseEvents, raiseEvents, true, true, info);

			return newDocument;
		}
	}
}
