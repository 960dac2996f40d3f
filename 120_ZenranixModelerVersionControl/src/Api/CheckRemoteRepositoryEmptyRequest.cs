/*
 * Carries the inputs and outcome of a check on whether a remote repository is empty. The request
 * pairs a remote repository with a local branch and a team-server flag, and the result holds a
 * remote branch and an emptiness flag.
 */
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl.Api
{
    public class CheckRemoteRepositoryEmptyRequest
    {
        public CheckRemoteRepositoryEmptyRequest(IRemoteRepository remoteRepository, ILocalGitBranch branch, bool isTeamServer)
        {
            RemoteRepository = remoteRepository;
            Branch = branch;
            IsTeamServer = isTeamServer;
        }
        public IRemoteRepository RemoteRepository { get; }
        public ILocalGitBranch Branch { get; }
        public bool IsTeamServer { get; }
    }

    public class CheckRemoteRepositoryEmptyResult
    {
        /// <summary>
        /// When only a branch is passed, the result reports the repository as empty.
        /// </summary>
        public CheckRemoteRepositoryEmptyResult(IRemoteGitBranch branch, bool isEmpty = true)
        {
            Branch = branch;
            IsEmpty = isEmpty;
        }
        public IRemoteGitBranch Branch { get; }
        public bool IsEmpty { get; }
    }
}
