/*
 * Immutable input for ITagCommitOperation. It names which commit on which branch of which remote
 * repository gets a tag, together with the tag's name, its description and the local project
 * directory.
 */
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    /// <summary>
    /// Every argument is stored exactly as given, with no null or empty checks, so an empty tag
    /// name or a null commit passes through unchanged.
    /// </summary>
    public class TagCommitRequest
    {
        public TagCommitRequest(
            IRemoteRepository remoteRepository,
            IRevLine branchLine,
            ICommitInfo commit,
            string tagName,
            string description,
            string projectDirectory
        )
        {
            RemoteRepository = remoteRepository;
            BranchLine = branchLine;
            Commit = commit;
            TagName = tagName;
            Description = description;
            ProjectDirectory = projectDirectory;
        }

        public IRemoteRepository RemoteRepository { get; }

        public IRevLine BranchLine { get; }

        public ICommitInfo Commit { get; }

        public string TagName { get; }

        public string Description { get; }

        public string ProjectDirectory { get; }

    }
}
