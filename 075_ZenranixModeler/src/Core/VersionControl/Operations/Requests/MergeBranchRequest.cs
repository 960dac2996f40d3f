/*
 * Bundles the inputs for a merge: an IMergeUpdateState, an IRevLine and an optional progress
 * callback. All three are set once in the constructor and exposed read-only.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public class MergeBranchRequest
    {
        public MergeBranchRequest(
            IMergeUpdateState state,
            IRevLine revLine,
            Option<Action<long, long>> reportProgress
        )
        {
            State = state;
            RevLine = revLine;
            ReportProgress = reportProgress;
        }

        public IMergeUpdateState State { get; }

        public IRevLine RevLine { get; }

        /// <summary>
        /// The callback is wrapped in an Option, so a caller can leave it out without passing null.
        /// </summary>
        public Option<Action<long, long>> ReportProgress { get; }
    }
}
