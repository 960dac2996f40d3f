/*
 * Lists the working copies known to the modeler, and tries to match a directory on disk to a
 * working copy of a given repository and branch.
 */
using System.Collections.Generic;

using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.ProjectHandling
{
    public interface IKnownProjectsRetriever
    {
        List<WorkingCopyInfo> GetKnownWorkingCopyInfos();
        Option<WorkingCopyInfo> TryMatchWorkingCopyOnDisk(string projectDirectory,
            IRemoteRepository existingRepository,
            IRevLine selectedBranch);
    }
}
