/*
 * Builds a fresh rebase state for a project and lets the repository service fill it in from the
 * repository before returning it to the caller.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Git.Actions;

[Service]
internal class GitUpdateRebaseStateAction : IGitUpdateRebaseStateAction
{
    private readonly IGitRepositoryService _gitRepositoryService;

    public GitUpdateRebaseStateAction(IGitRepositoryService gitRepositoryService)
    {
        _gitRepositoryService = gitRepositoryService;
    }

    public RevRebaseState Execute(IProject project)
    {
        var revRebaseState = new RevRebaseState(project);

        _gitRepositoryService.UpdateRebaseState(revRebaseState);

        return revRebaseState;
    }
}
