/*
 * Entry point for showing the branch manager, optionally for a given project.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.ProjectHandling.Branches
{
    public interface IBranchUIDispatcher
    {
        void ShowBranchManager(Option<IProject> project);
    }
}
