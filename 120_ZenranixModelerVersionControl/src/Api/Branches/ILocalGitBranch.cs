/*
 * A local branch that can look up its corresponding remote branch.
 */
namespace Zenranix.Modeler.VersionControl.Api.Branches
{
    public interface ILocalGitBranch : IGitBranch
    {
        IRemoteGitBranch GetCorrespondingRemoteBranch();
    }
}
