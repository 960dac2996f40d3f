/*
 * Creates a tag by copying a branch line on the server, at the given commit revision, to
 * "tags/<name>" under the repository root. The log message names the tag, the revision and the
 * branch. The copy also stores an "mx:metadata" revision property holding the commit's modeler
 * version and branch name, which SvnGetTagsOperation later reads. A tag that already exists under
 * the same name counts as success.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.VersionControl.Branches;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
    [Utility.Service]
    internal class SvnTagCommitOperation : ITagCommitOperation
    {
        private readonly ISvnClientFactory svnClientFactory;
        private readonly ISvnExceptionHandler svnExceptionHandler;

        public (Type Interface, VersionControlSystem VersionControlSystem) Signature => (typeof(ITagCommitOperation), VersionControlSystem.Svn);

        public SvnTagCommitOperation(ISvnClientFactory svnClientFactory, ISvnExceptionHandler svnExceptionHandler)
        {
            this.svnClientFactory = svnClientFactory;
            this.svnExceptionHandler = svnExceptionHandler;
        }

        public Result<Nothing, VersionControlError> Execute(TagCommitRequest request)
        {
            try
            {
                var logMessage = $"Created tagged version '{request.TagName}' from revision {request.Commit.Revision} of {request.BranchLine.Caption}.";
                // The optional description follows the summary after one blank line.
                if (!string.IsNullOrEmpty(request.Description))
                {
                    logMessage += Environment.NewLine + Environment.NewLine +
                                  "Description: " + request.Description;
                }

                var cpArgs = new SvnCopyArgs
                {
                    Revision = request.Commit.Revision.ToSvnRevision(),
                    LogMessage = logMessage
                };

                // The main line is stored with an empty branch name, and any other line stores its
                // Name.
                var revisionBranchName = request.BranchLine is SvnMainLine ? string.Empty : request.BranchLine.Name;
                var revisionMetadata = new RevisionMetadata(request.Commit.Metadata.ModelerVersion, revisionBranchName);
                cpArgs.LogProperties.Add("mx:metadata", revisionMetadata.ToJson());

                var repoUrl = request.RemoteRepository.RemoteUri;
                var branchUri = SvnUtil.GetBranchUri(request.RemoteRepository, request.BranchLine);
                using (var client = svnClientFactory.CreateClientFromUri(repoUrl))
                {
                    // The target is the repository URI string with "tags/" and the tag name
                    // appended. For a repository URI ending in "/" and tag "1.0.0", this gives
                    // ".../tags/1.0.0". Only names that parse as a Version are later listed by
                    // SvnGetTagsOperation.
                    client.RemoteCopy(branchUri, new Uri(repoUrl + "tags/" + request.TagName), cpArgs);
                }

                return NewResult.Ok();
            }
            catch (SvnException ex)
            {
                // Recreating an existing tag is logged and treated as done rather than as a
                // failure.
                if (ex.SvnErrorCode == SvnErrorCode.SVN_ERR_FS_ALREADY_EXISTS)
                {
                    svnExceptionHandler.LogSvnException(ex, "Item already exists in the file system");
                    return NewResult.Ok();
                }

                return NewResult.Error(svnExceptionHandler.ConvertToVersionControlError(ex, "An error occurred while creating the tag."));
            }
        }
    }
}
