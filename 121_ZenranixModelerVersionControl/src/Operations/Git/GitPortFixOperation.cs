using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Extensions;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;
using System;
using Zenranix.Modeler.Core.State;
using Zenranix.Modeler.VersionControl.Git.ConflictState;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    /**
     * Git is probably the only Version Control System that can perform the merge operation if the selected
     * revision does not need a merge - i.e. if it is a direct descendant of the current HEAD.
     * However, we don't want an additional commit with nothing changed.
     * That's why Port Fix is the right thing to do. It allows us to get all the changes on the selected revision
     * without an idle committing.
     */
    [Service]
    internal class GitPortFixOperation : ICherryPickOperation
    {
        /// <summary>
        /// This flag in the shared root context marks a cherry-pick in progress. It is cleared on
        /// every failure path but left set when conflicts remain to be resolved.
        /// </summary>
        private const string IsCherryPickingProperty = "version-control.cherrypick.running";

        private IGitSignatureProvider signatureProvider;

        private IGitSaveConflictingMprsAction gitSaveConflictingMprsAction;

        private IGitVersionControlSystem system;

        private IGitRepositoryService gitRepositoryService;
        private IMergeMarkerService mergeMarkerService;
        private IRootContext rootContext;
        private IConflictCacheDirectoryService conflictCacheDirectoryService;

        public GitPortFixOperation(
            IGitSignatureProvider signatureProvider,
            IGitSaveConflictingMprsAction gitSaveConflictingMprsAction,
            IGitVersionControlSystem system,
            IGitRepositoryService gitRepositoryService,
            IMergeMarkerService mergeMarkerService,
            IRootContext rootContext,
            IConflictCacheDirectoryService conflictCacheDirectoryService)
        {
            this.signatureProvider = signatureProvider;
            this.gitSaveConflictingMprsAction = gitSaveConflictingMprsAction;
            this.system = system;
            this.gitRepositoryService = gitRepositoryService;
            this.mergeMarkerService = mergeMarkerService;
            this.rootContext = rootContext;
            this.conflictCacheDirectoryService = conflictCacheDirectoryService;
        }

        /// <summary>
        /// Applies the chosen revision's changes without a merge commit. On conflicts it stores the
        /// conflicting project files and leaves the cherry-pick state in place.
        /// </summary>
        public Result<Nothing, VersionControlError> Execute(CherryPickRequest request)
        {
            try
            {
                // Misuse with a non-Git state or revision throws. The catch below turns that into
                // an error result, and it also clears the flag.
                if (request.State is not GitMergeState gitMergeState)
                {
                    throw new ArgumentException("This operation can only work with Git merge state.");
                }

                if (gitMergeState.Revision.Value is not Revision.HashRevision gitRevision)
                {
                    throw new ArgumentException("This operation can only work with Git revisions.");
                }

                // The signature is fetched before any state changes so that a missing identity
                // fails without side effects.
                Result<GitSignature, VersionControlError> signatureResult =
                    signatureProvider.RetrieveCurrentUserSignature(gitMergeState.ProjectDirectory);
                if (signatureResult.IsError(out VersionControlError signatureError))
                {
                    return NewResult.Error(signatureError);
                }

                // Conflict data cached from an earlier run is cleared before the new attempt so
                // old and new conflicts do not mix.
                Result<Nothing, VersionControlError> resetResult =
                    conflictCacheDirectoryService.CleanUp(gitMergeState.ProjectDirectory);
                if (resetResult.IsError(out VersionControlError resetError))
                {
                    return resetError.AsResultOf("clean up merge cache directory");
                }

                // The flag is set before the cherry-pick so that it is already visible while the
                // cherry-pick runs.
                rootContext.Set(IsCherryPickingProperty, true);

                Result<bool, VersionControlError> cherryPickResult = gitRepositoryService.CherryPick(
                    gitMergeState.ProjectFilePath,
                    gitRevision.Hash, signatureResult.OkValue);

                // On an error the flag is reset here.
                if (!cherryPickResult.IsOk(out bool isOngoingMerge))
                {
                    rootContext.Set(IsCherryPickingProperty, false);
                    return cherryPickResult.ErrorValue.AsResultOf("cherry pick");
                }

                // True means the cherry-pick stopped with conflicts and the repository is left
                // mid-operation.
                if (!isOngoingMerge)
                {
                    // cherry pick finished without conflicts, everything alright
                    rootContext.Set(IsCherryPickingProperty, false);
                    return NewResult.Ok();
                }

                // at this point we are in the 'cherry-pick-in-progress' state, but
                // we could not apply the changes gracefully
                // Now we have to store the merged MPRs.

                Result<Nothing, VersionControlError> setConflictedProjectResult =
                    gitMergeState.SetProjectFileConflictedAndSaveConflictingMprs(
                        mergeMarkerService,
                        gitSaveConflictingMprsAction
                    );

                // If saving the conflicting files fails, the flag stays set even though an error
                // is returned.
                return setConflictedProjectResult.IsError
                    ? setConflictedProjectResult.Map()
                    : NewResult.Ok();
            }
            catch (Exception)
            {
                // Every exception, including the argument checks above, is reported as one generic
                // error and clears the flag.
                rootContext.Set(IsCherryPickingProperty, false);
                return NewResult.Error(new VersionControlError("Failed to cherry pick changes"));
            }
        }

        public (Type, IVersionControlSystem) Signature => (typeof(ICherryPickOperation), this.system);
    }
}
