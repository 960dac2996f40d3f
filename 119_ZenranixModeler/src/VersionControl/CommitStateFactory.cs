/*
 * Builds CommitState objects that pair a commit message with revision metadata fetched for the
 * project from the metadata manager. The three Create overloads differ only in which metadata
 * lookup they call: one with no branch, one with a branch, and one with a branch and a status
 * cache. Each lookup gets null as its last argument.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using static Zenranix.Modeler.VersionControl.RevisionMetadata;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class CommitStateFactory : ICommitStateFactory
    {
        private IRevisionMetadataManager metadataManager;

        public CommitStateFactory(IRevisionMetadataManager metadataManager)
        {
            this.metadataManager = metadataManager;
        }

        /// <summary>
        /// Creates a <see cref="CommitState"/> for the given project, and initial message.
        /// The project's current resolving commit message and latest task result will be included.
        /// </summary>
        public CommitState Create(IProject project, string initialMessage)
        {
            // The message is stored exactly as given, and nothing here checks it for null or
            // empty.
            var metadata = this.metadataManager.GetMetadataForProject(project, null);
            return new CommitState() { Metadata = metadata, Message = initialMessage };
        }

        public CommitState Create(IProject project, string branchName, string message, RevStatusCache revStatusCache)
        {
            var metadata = this.metadataManager.GetMetadataForProject(project, branchName, revStatusCache, null);
            return new CommitState() { Metadata = metadata, Message = message };
        }

        public CommitState Create(IProject project, string branchName, string message)
        {
            var metadata = this.metadataManager.GetMetadataForProject(project, branchName, null);
            return new CommitState() { Metadata = metadata, Message = message };
        }
    }
}
