/*
 * Internal contract for the conflict resolver UI. It starts and accepts resolution for a project
 * document, and resolves or marks single conflicts in a merging document looked up by GUID.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;

namespace Zenranix.Modeler.VersionControl.Status
{
  internal interface IConflictResolverUI
  {
    /// <summary>
    /// The result is an Option and may be empty.
    /// </summary>
    Option<IDocument> StartConflictResolution(IDocument projectDocument);
    bool AcceptConflictResolution(IDocument projectDocument);
    void ResolveUsingSource(System.Guid mergingDocumentID, Conflict conflict, DifferenceSource source, string elementText);
    void MarkAsResolved(System.Guid mergingDocumentID, Conflict conflict, string elementText);
  }
}
