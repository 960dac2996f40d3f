/*
 * Declares the user-facing steps of conflict resolution: starting it for a project document, which
 * may yield a merging document, accepting it, and resolving or marking single conflicts in that
 * merging document by its Guid.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;

namespace Zenranix.Modeler.VersionControl.Status
{
    internal interface IConflictResolverUI
    {
        Option<IDocument> StartConflictResolution(IDocument projectDocument);
        bool AcceptConflictResolution(IDocument projectDocument);
        void ResolveUsingSource(Guid mergingDocumentID, Conflict conflict, DifferenceSource source, string elementText);
        void MarkAsResolved(Guid mergingDocumentID, Conflict conflict, string elementText);
    }
}
