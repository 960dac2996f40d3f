/*
 * Implements IWorkingCopyConnector with fixed behaviour: one constant branch name, and commit and
 * cancel that do nothing.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WorkingCopyConnector;

[Service]
internal class DummyWorkingCopyConnector : IWorkingCopyConnector
{
    public string GetBranchNameToMerge(string projectId)
    {
        // Ignores projectId, so every project, even a null ID, gets this same name.
        return "dummyBranch";
    }

    public void Commit(string projectId, int revision)
    {
    }

    public void Cancel(string projectId)
    {
    }
}
