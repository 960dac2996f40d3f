/*
 * Adds no members of its own; it makes a remote branch ref usable as both a GitBranch and an
 * IRemoteGitBranch.
 */
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl.Git.Branches;

public class RemoteGitBranch(IRemoteBranchRef branchRef, bool isMainBranch)
    : GitBranch(branchRef, isMainBranch), IRemoteGitBranch
{
}
