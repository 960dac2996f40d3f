/*
 * Immutable input for putting a project directory under version control, against a remote
 * repository, on a named branch.
 */
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public class MakeDirectoryVersionedRequest
    {
        public MakeDirectoryVersionedRequest(IRemoteRepository remoteRepository, string branchName, string projectDirectory, bool isRemoteRepositoryEmpty)
        {
            RemoteRepository = remoteRepository;
            BranchName = branchName;
            ProjectDirectory = projectDirectory;
            // The caller states whether the remote repository is empty. The flag is stored exactly
            // as passed and is never checked against the repository.
            IsRemoteRepositoryEmpty = isRemoteRepositoryEmpty;
        }

        public IRemoteRepository RemoteRepository { get; }
        public string BranchName { get; }
        public string ProjectDirectory { get; }
        public bool IsRemoteRepositoryEmpty { get; }
    }
}
