/*
 * Finds the main revision line for either of two version-control-system types, tells whether a
 * line is the main one, and creates a named branch line.
 */
using Zenranix.Modeler.Core.VersionControl;

namespace Zenranix.Modeler.VersionControl.Branches
{
    public interface  IBranchLineManager
    {
        IRevLine GetMainLine(VersionControlSystem versionControlSystem);
        IRevLine GetMainLine(Zenranix.Modeler.VersionControl.Api.IVersionControlSystem versionControlSystem);
        bool IsMainLine(IRevLine branchLine);
        IRevLine CreateBranchRevLine(string name);
    }
}
