/*
 * Resolves a merge conflict on one file in a Git repository by applying a caller-chosen
 * resolution. Execute hands the directory, resolution string and relative path to the injected
 * action. It keeps only the action's error, or returns a plain Ok.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git;

[Service]
internal class GitResolveFileConflictOperation : IResolveFileConflictOperation
{
    private readonly IGitResolveFileConflictAction resolveFileConflictAction;
    private readonly IGitVersionControlSystem system;

    public GitResolveFileConflictOperation(
        IGitResolveFileConflictAction resolveFileConflictAction,
        IGitVersionControlSystem system,
        IGitRepositoryService gitRepositoryService
    )
    {
        this.system = system;
        this.resolveFileConflictAction = resolveFileConflictAction;
    }

    public Result<Nothing, VersionControlError> Execute(
        string repositoryDirectory,
        string fileConflictResolution,
        string relativeFilePath
    )
    {
        // The resolution string is passed on as given; nothing here checks its value before the
        // action runs.
        if (
            resolveFileConflictAction
                .Execute(repositoryDirectory, fileConflictResolution, relativeFilePath)
                .IsError(out var error)
        )
        {
            return NewResult.Error(error);
        }

        return NewResult.Ok();
    }

    /// <summary>
    /// Reports the interface this class implements together with the Git system it belongs to.
    /// </summary>
    public (Type, IVersionControlSystem) Signature => (typeof(IResolveFileConflictOperation), system);
}
