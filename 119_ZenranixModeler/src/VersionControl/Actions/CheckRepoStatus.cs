/*
 * Describes a Git repository's sync state as flags that can be combined, and declares the action
 * that computes that state for a LibGit2Sharp repository.
 */
using System;
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using static Zenranix.Modeler.Utility.Result;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Flags]
    public enum GitRepositoryStatus
    {
        /// <summary>
        /// Zero means no flag is set. For example, OutgoingCommits | UncommittedChanges is 1 + 4 =
        /// 5, so test single bits with a mask or HasFlag rather than with equality.
        /// </summary>
        Synchronized = 0,
        OutgoingCommits = 1 << 0,
        IncomingCommits = 1 << 1,
        UncommittedChanges = 1 << 2
    }

    internal interface IGitCheckRepoStatusAction
    {
        Result<GitRepositoryStatus, VersionControlError> Execute(Repository repository);
    }
}
