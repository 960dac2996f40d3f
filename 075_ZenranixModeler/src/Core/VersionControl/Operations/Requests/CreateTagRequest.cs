/*
 * Immutable input for creating a tag on a commit of a local branch. It also builds the tag
 * annotation text once, at construction time.
 */
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public class CreateTagRequest
    {
        public CreateTagRequest(IRemoteRepository remoteRepository, ILocalGitBranch branch, ICommitInfo commit, string tagName, string description, string projectDirectory)
        {
            RemoteRepository = remoteRepository;
            Branch = branch;
            Commit = commit;
            TagName = tagName;
            Description = description;
            ProjectDirectory = projectDirectory;
            // The annotation is a resource format string filled with the tag name, the commit's
            // revision and the branch caption. Commit and branch must be non-null, or this line
            // throws a NullReferenceException.
            TagAnnotation = string.Format(Properties.Resources.TagAnnotation, TagName, Commit.Revision, Branch.Caption);
            // A description is appended only when it is not empty. For example, null or "" leaves
            // the base annotation as it is, while "Release" appends the formatted addition text.
            if (!string.IsNullOrEmpty(Description))
            {
                TagAnnotation += string.Format(Properties.Resources.TagAnnotationAddition, Description);
            }
        }

        public IRemoteRepository RemoteRepository { get; }
        public ILocalGitBranch Branch { get; }
        public ICommitInfo Commit { get; }
        public string TagName { get; }
        public string Description { get; }
        public string ProjectDirectory { get; }
        public string TagAnnotation { get; }
    }
}
