/*
 * Parks an outdated working copy and reports the parked branch name.
 */
namespace Zenranix.Modeler.Collaboration
{
    public interface IOutdatedWorkingCopyHandler
    {
        bool ParkOutdatedWorkingCopy(string sprintrProjectId, string branchName, out string parkedBranchName);
    }
}
