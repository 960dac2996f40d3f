/*
 * Resolves a merge conflict on a deleted file in a Git repository. Execute passes the repository
 * directory and repository-relative path to the injected action. It reduces the action's outcome
 * to a Result that carries only success or the action's error.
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
internal class GitResolveDeletedFileConflictOperation : IResolveDeletedFileConflictOperation
{
    private readonly IGitResolveDeletedFileConflictAction resolveDeletedFileConflictAction;
    private readonly IGitVersionControlSystem system;

    public GitResolveDeletedFileConflictOperation(
        IGitResolveDeletedFileConflictAction resolveDeletedFileConflictAction,
        IGitVersionControlSystem system,
        IGitRepositoryService gitRepositoryService
    )
    {
        this.system = system;
        this.resolveDeletedFileConflictAction = resolveDeletedFileConflictAction;
    }

    public Result<Nothing, VersionControlError> Execute(string repositoryDirectory, string relativeFilePath)
    {
        // Any Ok value from the action is dropped; only its error reaches the caller, and
        // otherwise a plain Ok is built below.
        if (resolveDeletedFileConflictAction.Execute(repositoryDirectory, relativeFilePath).IsError(out var error))
        {
            return NewResult.Error(error);
        }

        return NewResult.Ok();
    }

    /// <summary>
    /// Reports the interface this class implements together with the Git system it belongs to.
    /// </summary>
    public (Type, IVersionControlSystem) Signature => (typeof(IResolveDeletedFileConflictOperation), system);
}
