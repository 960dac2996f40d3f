/*
 * Non-generic branch listing in which each entry pairs a branch line with its last commit time,
 * plus an app-initialized flag. The list keeps the caller's order.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Results
{
    public class GetBranchesResult
    {
        public GetBranchesResult(bool isAppInitialized, IReadOnlyList<(IRevLine Branch, DateTime LastCommitTime)> branches)
        {
            IsAppInitialized = isAppInitialized;
            Branches = branches;
        }

        public IReadOnlyList<(IRevLine Branch, DateTime LastCommitTime)> Branches { get; }
        public bool IsAppInitialized { get; }
    }
}
