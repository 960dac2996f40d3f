/*
 * Immutable input for a version check. It bundles a remote repository, a local branch, a revision
 * and its description, a skip-merge-commit flag and the project directory.
 */
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public class VersionCheckRequest
    {
        /// <summary>
        /// All six values are stored exactly as passed. Unlike CreateTagRequest, this constructor
        /// builds no text from them, so the description and the revision are not tied together
        /// here.
        /// </summary>
        public VersionCheckRequest(IRemoteRepository remoteRepository, ILocalGitBranch branch, Revision revision, bool skipMergeCommit, string revisionDescription, string projectDirectory)
        {
            RemoteRepository = remoteRepository;
            Branch = branch;
            Revision = revision;
            SkipMergeCommit = skipMergeCommit;
            RevisionDescription = revisionDescription;
            ProjectDirectory = projectDirectory;
        }

        public IRemoteRepository RemoteRepository { get; }
        public ILocalGitBranch Branch { get; }
        public Revision Revision { get; }
        public bool SkipMergeCommit { get; }
        public string RevisionDescription { get; }
        public string ProjectDirectory { get; }
    }
}
