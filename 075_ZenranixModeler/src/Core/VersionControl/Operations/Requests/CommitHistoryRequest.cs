/*
 * Immutable parameters for reading commit history on a branch. They cover a start commit, an
 * optional end commit and commit limit, an optional directory, and a set of unit IDs.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public sealed class CommitHistoryRequest
    {
        /// <summary>
        /// StartCommit is the only required revision. The directory, the maximum count and the end
        /// commit are Option values that may be empty.
        /// </summary>
        public CommitHistoryRequest(IGitBranch branch, Option<string> projectDirectory, Option<int> maxCommits, Revision startCommit, Option<Revision> endCommit, HashSet<Guid> unitIds)
        {
            Branch = branch;
            ProjectDirectory = projectDirectory;
            MaxCommits = maxCommits;
            StartCommit = startCommit;
            EndCommit = endCommit;
            UnitIds = unitIds;
        }

        public IGitBranch Branch { get; }
        public Option<string> ProjectDirectory { get; }
        public Option<int> MaxCommits { get; }
        public Revision StartCommit { get; }
        public Option<Revision> EndCommit { get; }
        /// <summary>
        /// The HashSet is stored by reference and can be changed, so any later edits the caller
        /// makes to it are visible through this property.
        /// </summary>
        public HashSet<Guid> UnitIds { get; }
    }
}
