/*
 * Reads the Git note text attached to an object SHA by handing the project directory and SHA
 * straight to the read-notes action, returning its string or error unchanged.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git;

[Service]
public class GitReadNotesOperation : IGitReadNotesOperation
{
    private readonly IGitVersionControlSystem system;

    /// <summary>
    /// Pairs the operation interface type with the injected Git system.
    /// </summary>
    public (Type, IVersionControlSystem) Signature => (typeof(IGitReadNotesOperation), system);

    private IGitReadNotesAction gitReadNotesAction { get; }

    public GitReadNotesOperation(IGitVersionControlSystem system, IGitReadNotesAction gitReadNotesAction)
    {
        this.system = system;
        this.gitReadNotesAction = gitReadNotesAction;
    }

    public Result<string, VersionControlError> Execute(string projectDirectory, string objectSha)
    {
        return gitReadNotesAction.Execute(projectDirectory, objectSha);
    }
}
