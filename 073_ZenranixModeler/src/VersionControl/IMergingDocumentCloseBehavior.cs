/*
 * Declares how closing documents interacts with conflict resolution: spotting merging documents,
 * asking for confirmation, stopping resolution and cancelling it for modal editors.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.VersionControl;

public interface IMergingDocumentCloseBehavior
{
    bool IsMergingDocument(IDocumentBase document);
    bool AskConfirmationForClosing(IEnumerable<IDocumentBase> documents);
    void StopConflictResolution(IEnumerable<IDocumentBase> documents);
    bool CancelResolutionForDocumentsWithModalEditors();
}
