using System;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class BranchLineManager : IBranchLineManager
    {
        /// <summary>
        /// Returns shared instances, not new objects; any other system throws ArgumentException.
        /// </summary>
        public IRevLine GetMainLine(VersionControlSystem versionControlSystem)
        {
            switch (versionControlSystem)
            {
                case VersionControlSystem.Git:
                    return GitBranchFactory.MainLineInstance;
                case VersionControlSystem.Svn:
                    return SvnBranchFactory.TrunkInstance;
                default:
                    throw new ArgumentException($"Invalid version control system {versionControlSystem}");
            }
        }

        public bool IsMainLine(IRevLine branchLine)
        {
            // Recognised by type, so only the two main-line classes count; a branch line with a
            // main-line name does not.
            return branchLine is SvnMainLine || branchLine is GitMainLine;
        }

        public IRevLine CreateBranchRevLine(string name)
        {
            return new BranchRevLine(name);
        }
    }
}
