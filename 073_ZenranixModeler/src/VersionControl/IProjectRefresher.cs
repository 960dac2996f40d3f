/*
 * Declares loading Mpr info for a project and refreshing an outdated project from its outdated Mpr
 * info, with progress reporting.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl;

public interface IProjectRefresher
{
    MprInfo LoadMprInfo(IProject project, IProgressInfo info);
    void RefreshProject(MprInfo outdatedMprInfo, IProject outdatedProject, IProgressInfo info);
}
