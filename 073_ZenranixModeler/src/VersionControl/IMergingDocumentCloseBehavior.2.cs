/*
 * Controls how documents close during merge conflict resolution. It can tell whether a document is
 * a merging one, ask once for confirmation for a batch of documents, stop resolution for them, and
 * cancel resolution where modal editors are open, returning a bool.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Zenranix.Modeler.VersionControl
{
	public interface IMergingDocumentCloseBehavior
	{
		bool IsMergingDocument(IDocument document);
		bool AskConfirmationForClosing(IEnumerable<IDocument> documents);
		void StopConflictResolution(IEnumerable<IDocument> documents);
		bool CancelResolutionForDocumentsWithModalEditors();
	}
}
