/*
 * Merge state: merge type, remote repository, branches and the chosen branch, and whether the
 * entire branch merges, plus an optional revision and an optional process error.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Api
{
    public interface IMergeState : ICheckConflictState
    {
        MergeType MergeType { get; }

        IRemoteRepository Repository { get; }

        List<ILocalGitBranch> Branches { get; }

        ILocalGitBranch Branch { get; }

        bool MergeEntireBranch { get; }

        /// <summary>
        /// Revision is an Option, so it may be unset.
        /// </summary>
        Option<Revision> Revision { get; set; }

        Option<VersionControlErrorContainer> ProcessError { get; set; }
    }
}
