/*
 * Input for deleting a branch. Two constructors fill different subsets of the properties.
 */
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public class DeleteBranchRequest
    {
        /// <summary>
        /// Directory-based form: sets ProjectDirectory and Branch, and leaves RemoteRepository and
        /// LogMessage null.
        /// </summary>
        public DeleteBranchRequest(string projectDirectory, IGitBranch branch)
        {
            ProjectDirectory = projectDirectory;
            Branch = branch;
        }

        /// <summary>
        /// Repository-based form: sets Branch, RemoteRepository and a log message that defaults to
        /// an empty string, and leaves ProjectDirectory null.
        /// </summary>
        public DeleteBranchRequest(IGitBranch branch, IRemoteRepository remoteRepository, string logMessage = "")
        {
            Branch = branch;
            RemoteRepository = remoteRepository;
            LogMessage = logMessage;
        }

        public string ProjectDirectory { get; }
        public IGitBranch Branch { get; }
        public IRemoteRepository RemoteRepository { get; }
        public string LogMessage { get; }
    }
}
