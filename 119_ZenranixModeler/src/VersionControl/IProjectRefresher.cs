/*
 * Loads MPR info for a project. RefreshProject later takes that info as the outdated info,
 * together with the outdated project, and refreshes it while reporting progress.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl
{
    public interface IProjectRefresher
    {
        MprInfo LoadMprInfo(IProject project, IProgressInfo info);
        void RefreshProject(MprInfo outdatedMprInfo, Core.IProject outdatedProject, IProgressInfo info);
    }
}
