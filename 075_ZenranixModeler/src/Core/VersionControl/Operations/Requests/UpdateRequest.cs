/*
 * Immutable input for an update that starts from the current revision. It carries a conflict-check
 * state and an optional progress callback.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public class UpdateRequest
    {
        /// <summary>
        /// Progress uses an Option of a callback taking two long values, the same shape as in
        /// MergeRequest.
        /// </summary>
        public UpdateRequest(Revision currentRevision, ICheckConflictState state, Option<Action<long, long>> reportProgress)
        {
            CurrentRevision = currentRevision;
            State = state;
            ReportProgress = reportProgress;
        }

        public Revision CurrentRevision { get; }
        public ICheckConflictState State { get; }
        public Option<Action<long, long>> ReportProgress { get; }
    }
}
