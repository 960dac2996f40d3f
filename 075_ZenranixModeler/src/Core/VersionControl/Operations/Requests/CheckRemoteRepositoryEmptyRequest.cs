/*
 * Immutable input for checking whether a remote repository has content on a given branch line,
 * plus a flag telling whether the remote is a team server. Values are stored without validation.
 */
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public class CheckRemoteRepositoryEmptyRequest
    {
        public CheckRemoteRepositoryEmptyRequest(IRemoteRepository remoteRepository, IRevLine branchLine, bool isTeamServer)
        {
            RemoteRepository = remoteRepository;
            BranchLine = branchLine;
            IsTeamServer = isTeamServer;
        }

        public IRemoteRepository RemoteRepository { get; }
        public IRevLine BranchLine { get; }
        public bool IsTeamServer { get; }
    }
}
