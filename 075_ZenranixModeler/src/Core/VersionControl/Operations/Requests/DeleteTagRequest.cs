/*
 * Immutable input naming a tag to delete. It holds both the remote repository and the project
 * directory, each stored as given.
 */
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public class DeleteTagRequest
    {
        public DeleteTagRequest(string tagName, IRemoteRepository remoteRepository, string projectDirectory)
        {
            TagName = tagName;
            RemoteRepository = remoteRepository;
            ProjectDirectory = projectDirectory;
        }

        public string TagName { get; }
        public IRemoteRepository RemoteRepository { get; }
        public string ProjectDirectory { get; }
    }
}
