using Zenranix.Modeler.Core.VersionControl;

namespace Zenranix.Modeler.VersionControl.Branches
{
    /// <summary>
    /// Creates, retrieves and maintains instances of IRevLine. Any instance of IRevLine 
    /// should be created using this class' methods.
    /// </summary>
    public interface IBranchLineManager
    {
        IRevLine GetMainLine(VersionControlSystem versionControlSystem);
        bool IsMainLine(IRevLine branchLine);
        /// <summary>
        /// Only a name is given, and the line's version control system is not passed in.
        /// </summary>
        IRevLine CreateBranchRevLine(string name);
    }
}
