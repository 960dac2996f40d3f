/*
 * Holds the outcome of a fetch: the remote tracking branches and a flag saying whether an update
 * is necessary. Both values are set once in the constructor and exposed read-only.
 */
using Zenranix.Common;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal class GitFetchActionResult
    {
        public GitFetchActionResult(IList<ITrackingGitBranch> remoteBranches, bool isUpdateNecessary)
        {
            // The list is stored as given, so later changes to it by the caller are visible
            // through this property.
            RemoteBranches = remoteBranches;
            IsUpdateNecessary = isUpdateNecessary;
        }

        public IList<ITrackingGitBranch> RemoteBranches { get; }
        public bool IsUpdateNecessary { get; }
    }
}
