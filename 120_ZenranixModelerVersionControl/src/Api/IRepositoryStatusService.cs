/*
 * Reads repository state: the overall status for the current or a given path, commit counts,
 * rebase state, and conflict state, which is an Option and may be absent.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl.Api
{
    public interface IRepositoryStatusService
    {
        GitRepositoryStatus GetStatus();
        GitRepositoryStatus GetStatus(string repositoryPath);
        (int, int) GetCommitsStatus(string workingDirectory);
        IRebaseState GetRebaseState(string repositoryPath);
        Option<IConflictState> GetConflictState(string projectDirectory);

        IShortRebaseState GetShortRebaseState(string projectDirectory);
    }
}
