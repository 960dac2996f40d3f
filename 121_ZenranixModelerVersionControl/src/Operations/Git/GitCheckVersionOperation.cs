/*
 * Checks that the tip of the remote-tracked branch was made with a compatible modeler version, and
 * returns that tip as a hash revision. It fetches first, then reads the SHA of the branch HEAD
 * tracks and reads the Git notes on that commit. It parses those notes as revision metadata and
 * asks the version provider to check the recorded modeler version. Errors from the fetch or the
 * SHA lookup stop the check, but a failed notes read does not.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Extensions;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Versioning;
using IModelerVersionProvider = Zenranix.Modeler.Utility.Versioning.IModelerVersionProvider;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Zenranix.Modeler.VersionControl.Git;
using static Zenranix.Modeler.VersionControl.RevisionMetadata;
using System;
using Zenranix.Modeler.VersionControl.Api.Properties;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    internal class GitCheckVersionOperation(IGitFetchAction gitFetchAction,
        IModelerVersionProvider modelerVersionProvider, IGitVersionControlSystem system,
        IGitReadNotesAction gitReadNotesAction, IGitRepositoryService gitRepositoryService,
        IRevisionMetadataManager revisionMetadataManager) : ICheckVersionOperation
    {
        private readonly IGitFetchAction gitFetchAction = gitFetchAction;

        private readonly IModelerVersionProvider modelerVersionProvider = modelerVersionProvider;

        private readonly IGitVersionControlSystem system = system;

        private readonly IGitReadNotesAction gitReadNotesAction = gitReadNotesAction;

        private readonly IGitRepositoryService gitRepositoryService = gitRepositoryService;

        private readonly IRevisionMetadataManager revisionMetadataManager = revisionMetadataManager;

        public Result<Revision, VersionControlError> Execute(VersionCheckRequest request)
        {
            // The fetch runs before the SHA lookup, so the tracked branch tip read below can
            // include commits that were just fetched.
            Result<GitFetchActionResult, VersionControlError> fetchResult = gitFetchAction.Execute(
                request.ProjectDirectory, false);
            if (fetchResult.IsError(out VersionControlError fetchError))
            {
                return NewResult.Error(fetchError);
            }

            Result<string, VersionControlError> localTrackedTipShaResult = gitRepositoryService.GetHeadTrackedBranchSha(
                request.ProjectDirectory);
            if (localTrackedTipShaResult.IsError(out VersionControlError tipError))
            {
                // Unlike the fetch error, which is returned as is, this error is wrapped with a
                // description of the failed step.
                return tipError.AsResultOf("get head tracked tip");
            }

            Result<string, VersionControlError> notesResult = gitReadNotesAction.Execute(request.ProjectDirectory,
                localTrackedTipShaResult.OkValue);
            // A failed notes read is treated the same as a commit without notes: the version check
            // is skipped and the revision is still returned as Ok.
            string notes = notesResult.IsOk ? notesResult.OkValue : null;
            if (notes != null)
            {
                IRevisionMetadata revisionMetadata = revisionMetadataManager.FromJson(notes);
                // Metadata without a modeler version also skips the check, so only a recorded
                // version that fails the provider's check produces an error.
                if (revisionMetadata.HasModelerVersion)
                {
                    if (modelerVersionProvider.CheckProjectVersion(revisionMetadata.ModelerVersion).Failed)
                    {
                        // The message is built from the request's revision description and the
                        // version found in the notes.
                        return NewResult.Error(new VersionControlError(string.Format(Resources.DifferentVersionInRevisionError,
                            request.RevisionDescription, revisionMetadata.ModelerVersion)));
                    }
                }
            }

            // On success the revision is the tracked branch tip SHA read above, not a value taken
            // from the notes.
            return NewResult.Ok(Revision.Hash(localTrackedTipShaResult.OkValue));
        }

        public (Type, IVersionControlSystem) Signature => (typeof(ICheckVersionOperation), system);
    }
}
