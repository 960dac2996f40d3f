/*
 * Lists the working copies known locally and tries to match one on disk to a project directory,
 * remote repository and branch. An empty Option means no working copy matched.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using System.Collections.Generic;
using WorkingCopyInfo = Zenranix.Modeler.VersionControl.WorkingCopyInfo;

namespace Zenranix.Modeler.ProjectHandling.ProjectInfoRetrievers
{
    public interface IKnownProjectsRetriever
    {
        IEnumerable<WorkingCopyInfo> GetKnownWorkingCopyInfos();

        Option<WorkingCopyInfo> TryMatchWorkingCopyOnDisk(string projectDirectory, IRemoteRepository existingRepository, IGitBranch selectedBranch);
    }
}
