/*
 * Shows details of a Git object by passing the repository directory, object SHA and remote URI
 * straight to the show-details action. It returns that action's Nothing-or-error result unchanged,
 * with no checks of its own.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using static Zenranix.Modeler.VersionControl.Api.Revision;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git;

[Service]
public class GitShowDetailsOperation : IShowDetailsOperation
{
    private readonly IGitShowDetailsAction showDetailsAction;
    private readonly IGitVersionControlSystem system;

    public GitShowDetailsOperation(IGitVersionControlSystem system, IGitShowDetailsAction showDetailsAction)
    {
        this.system = system;
        this.showDetailsAction = showDetailsAction;
    }

    public Result<Nothing, VersionControlError> Execute(string repositoryDirectory, string objectSha, Uri remoteUri)
    {
        return showDetailsAction.Execute(repositoryDirectory, objectSha, remoteUri);
    }

    /// <summary>
    /// Pairs IShowDetailsOperation with the injected Git system, in the same way as the other Git
    /// operations here.
    /// </summary>
    public (Type, IVersionControlSystem) Signature => (typeof(IShowDetailsOperation), system);
}
