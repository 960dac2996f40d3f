/*
 * Reports whether a project's version control system can retrieve remote branch commits.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class ProjectFeaturesChecker : IProjectFeaturesChecker 
    {
        private readonly IVersionControlManager versionControlManager;

        public ProjectFeaturesChecker(IVersionControlManager versionControlManager)
        {
            this.versionControlManager = versionControlManager;
        }

        public bool CanRetrieveRemoteBranchCommits(string projectFilePath)
        {
            // Because of the null-conditional and the ?? false, a project without a system counts
            // as not supporting this.
            return this.versionControlManager.GetProjectVersioningInfo(projectFilePath).VersionControlSystem?.CanRetrieveRemoteBranchCommits ?? false;
        }
    }
}
