/*
 * Mutable state carried through a commit: the message, which starts empty rather than null;
 * metadata, settable only at initialization; the update flag; the resulting revision; the push
 * kind; the pull mode used when pushing an SVN repository; and an optional error that starts as
 * none.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Zenranix.Modeler.VersionControl.RepositoryService;
using Zenranix.Modeler.VersionControl.TeamServer;

namespace Zenranix.Modeler.VersionControl
{
    public class CommitState
    {
        public string Message { get; set; } = string.Empty;

        public IRevisionMetadata Metadata { get; init; }

        public bool IsUpdateNecessary { get; set; }
        public Revision Revision { get; set; }
        public PushKind PushKind { get; set; }

        /// <summary>
        /// Only used for pushing svn repo.
        /// </summary>
        public PullMode PullMode { get; set; }

        public Option<VersionControlError> ProcessError { get; set; } = Option.None;
    }
}
