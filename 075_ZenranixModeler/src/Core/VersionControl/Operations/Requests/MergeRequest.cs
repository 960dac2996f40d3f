/*
 * Immutable input for a merge from a given merge state, with a reintegrate flag and optional
 * progress reporting.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public class MergeRequest
    {
        /// <summary>
        /// reportProgress is an Option holding a callback that takes two long values. An empty
        /// Option means no callback is supplied.
        /// </summary>
        public MergeRequest(IMergeState state, bool reintegrate, Option<Action<long, long>> reportProgress)
        {
            State = state;
            Reintegrate = reintegrate;
            ReportProgress = reportProgress;
        }

        public IMergeState State { get; }
        public bool Reintegrate { get; }
        public Option<Action<long, long>> ReportProgress { get; }
    }
}
