/*
 * Resolves a project file to its remote repository and local Git branch, and uses them to fill the
 * root context's "version-control" property bag each time the root context is invalidated.
 * TryCreate checks the project's versioning info, picks the create-local-checkout operation for
 * its system, and runs the rebase variant when a rebase is in progress and the rebase flag is on.
 * Every failure, including an exception, becomes an empty option, so the handler then leaves the
 * bag unchanged.
 */
using System;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.State;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class LocalCheckoutFactory : ILocalCheckoutFactory
    {
        private readonly IVersionControlManager versionControlManager;

        private readonly IRootContext rootContext;

        private readonly IRepositoryStatusService repositoryStatusService;
        
        private readonly IGitRepositoryService gitRepositoryService;

        public LocalCheckoutFactory(IVersionControlManager versionControlManager, IRootContext rootContext, IRepositoryStatusService repositoryStatusService, IGitRepositoryService gitRepositoryService)
        {
            this.versionControlManager = versionControlManager;
            this.rootContext = rootContext;
            this.repositoryStatusService = repositoryStatusService;
            this.gitRepositoryService = gitRepositoryService;
            // Because the handler is subscribed in the constructor, the bag is refreshed on every
            // invalidation from the moment this service is built.
            rootContext.Invalidated += OnInvalidated;
        }

        private void OnInvalidated(IProject project)
        {
            var option = this.TryCreate(project.FilePath);
            if (!option.HasValue)
            {
                return;
            }

            var repository = option.Value.Item1;
            
            var vcs = repository.VersionControlSystem;
            // A repository without a system returns early, so values written by an earlier
            // invalidation stay in the bag.
            if (vcs == null)
            {
                return;
            }

            var branch = option.Value.Item2;
            
            var remoteUri = option.Value.Item1.RemoteUri;

            var cloneTypeResult = this.gitRepositoryService.GetRepositoryCloneType(project.ProjectDir);
            // A failed clone-type lookup is stored as Unknown rather than stopping the whole
            // update.
            GitRepositoryCloneType cloneType =cloneTypeResult.IsOk? cloneTypeResult.OkValue : GitRepositoryCloneType.Unknown;

            // The four keys are written together on each invalidation that gets this far, so they
            // describe the same checkout.
            var versionControlBag = this.rootContext.GetPropertyBag("version-control", PropertyMissingAction.Create);
            versionControlBag.Set("system", vcs);
            versionControlBag.Set("branch", branch);
            versionControlBag.Set("clone-type", cloneType);
            versionControlBag.Set("remote-uri", remoteUri);
        }
        
        public Option<(IRemoteRepository, ILocalGitBranch)> TryCreate(string projectFilePath)
        {
            try
            {
                var projectVersioningInfo = this.versionControlManager.GetProjectVersioningInfo(projectFilePath);
                // A project that is unversioned, unsupported, or needs an upgrade gets no checkout
                // instead of an error.
                if (projectVersioningInfo.IsVersionedAndSupported(this.versionControlManager) == false ||
                    projectVersioningInfo.NeedsUpgrade)
                {
                    return Option.None;
                }

                var createLocalCheckoutOperation =
                    this.versionControlManager.GetOperation<ICreateLocalCheckoutOperation>(projectVersioningInfo.VersionControlSystem);
                var projectDirectory = Path.GetDirectoryName(projectFilePath);
                // The status is read for the folder that holds the project file. For example, the
                // file dir/app gives dir.
                var gitRepositoryStatus = this.repositoryStatusService.GetStatus(projectDirectory);
                var checkoutResult = (gitRepositoryStatus == GitRepositoryStatus.RebaseInProgress) && RebaseAvailable.IsTrue
                    ? createLocalCheckoutOperation.ExecuteForRebase(projectFilePath)
                    : createLocalCheckoutOperation.Execute(projectFilePath);
                // Only an Ok result that carries a value produces Some. An error result falls
                // through to the final None.
                if (checkoutResult is { IsOk: true, OkValue: var localCheckoutResult })
                {
                    return Option.Some((localCheckoutResult.RemoteRepository, localCheckoutResult.Branch));
                }
            }
            catch (Exception)
            {
                // unable to create local checkout
            }

            return Option.None;
        }
    }
}
