/*
 * Discards all local changes in a Git project. Execute deletes merge markers and cleans the
 * conflict cache directory for the project, then resets the repository and returns the reset's
 * result.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git;

[Service]
internal class GitRevertAllOperation : IRevertAllOperation
{
    private IGitVersionControlSystem system;
    private IGitRepositoryService gitRepositoryService;
    private IMergeMarkerService mergeMarkerService;
    private IConflictCacheDirectoryService conflictCacheDirectoryService;

    public GitRevertAllOperation(
        IGitVersionControlSystem system,
        IGitRepositoryService gitRepositoryService,
        IMergeMarkerService mergeMarkerService,
        IConflictCacheDirectoryService conflictCacheDirectoryService
    )
    {
        this.system = system;
        this.gitRepositoryService = gitRepositoryService;
        this.mergeMarkerService = mergeMarkerService;
        this.conflictCacheDirectoryService = conflictCacheDirectoryService;
    }

    public Result<Nothing, VersionControlError> Execute(string projectDirectory)
    {
        // The clean-up steps run before the reset. Their return values are not inspected, so the
        // reset runs in every case and only its outcome reaches the caller.
        mergeMarkerService.Delete(projectDirectory);
        conflictCacheDirectoryService.CleanUp(projectDirectory);

        return gitRepositoryService.Reset(projectDirectory);
    }

    /// <summary>
    /// Reports the interface this class implements together with the Git system it belongs to.
    /// </summary>
    public (Type, IVersionControlSystem) Signature => (typeof(IRevertAllOperation), system);
}
