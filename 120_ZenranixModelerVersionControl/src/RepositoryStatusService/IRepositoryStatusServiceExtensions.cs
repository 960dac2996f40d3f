/*
 * Reports a rebase as in progress only when the repository status is Rebasing and rebasing is
 * available at all.
 */
namespace Zenranix.Modeler.VersionControl.RepositoryStatusService
{
    public static class IRepositoryStatusServiceExtensions
    {
        public static bool IsRebasing(this Zenranix.Modeler.VersionControl.Api.IRepositoryStatusService repositoryStatusService)
        {
            return repositoryStatusService.GetStatus() == Api.GitRepositoryStatus.Rebasing && RebaseAvailable.IsTrue;
        }
    }
}
