/*
 * Maps a version control system to its main line, and recognises or creates branch lines. Both
 * GetMainLine overloads return shared instances from the Git or Svn branch factory. The enum
 * overload switches on the value. The interface overload asks which repository type the system
 * supports and then delegates to the enum overload.
 */
using System;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class BranchLineManager : IBranchLineManager
    {
        public IRevLine GetMainLine(VersionControlSystem versionControlSystem)
        {
            switch (versionControlSystem)
            {
                case VersionControlSystem.Git:
                    return GitBranchFactory.MainLineInstance;
                case VersionControlSystem.Svn:
                    return SvnBranchFactory.TrunkInstance;
                default:
                    // Any enum value other than Git or Svn throws ArgumentException.
                    throw new ArgumentException($"Invalid version control system {versionControlSystem}");
            }
        }

        /// <summary>
        /// The main line of the system that serves the repository: a Git system gives Git's, a
        /// Subversion system Subversion's.
        /// </summary>
        public IRevLine GetMainLine(Zenranix.Modeler.VersionControl.Api.IVersionControlSystem versionControlSystem)
        {
            // Git is tested first, so a system that supports both types gets the Git main line.
            if (versionControlSystem.Supports(Zenranix.Modeler.Sprintr.Api.RepositoryType.Git))
                return GetMainLine(VersionControlSystem.Git);
            if (versionControlSystem.Supports(Zenranix.Modeler.Sprintr.Api.RepositoryType.Svn))
                return GetMainLine(VersionControlSystem.Svn);
            throw new ArgumentException($"Invalid version control system {versionControlSystem.Name}");
        }

        public bool IsMainLine(IRevLine branchLine)
        {
            // Recognition goes by runtime type, not by the line's name.
            return branchLine is SvnMainLine || branchLine is GitMainLine;
        }

        public IRevLine CreateBranchRevLine(string name)
        {
            // Each call creates a new line object.
            return new BranchRevLine(name);
        }
    }
}
