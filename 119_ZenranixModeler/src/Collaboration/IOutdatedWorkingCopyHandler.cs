/*
 * Parks an outdated working copy for a branch and reports success and the name of the parked
 * branch.
 */
namespace Zenranix.Modeler.Collaboration
{
    public interface IOutdatedWorkingCopyHandler
    {
        bool ParkOutdatedWorkingCopy(string sprintrProjectId, string branchName, out string parkedBranchName);
    }
}
