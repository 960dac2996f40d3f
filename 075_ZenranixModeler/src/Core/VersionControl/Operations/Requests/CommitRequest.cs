/*
 * Immutable input for committing in a project directory. It carries the commit message and the
 * revision metadata that go with the commit.
 */
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public class CommitRequest
    {
        public CommitRequest(string projectDirectory, string commitMessage, IRevisionMetadata revisionMetadata)
        {
            ProjectDirectory = projectDirectory;
            CommitMessage = commitMessage;
            // No value is checked here, so null or empty messages reach the consuming operation
            // unchanged.
            RevisionMetadata = revisionMetadata;
        }

        public string ProjectDirectory { get; }
        public string CommitMessage { get; }
        public IRevisionMetadata RevisionMetadata { get; }
    }
}
