/*
 * Checks the project itself and every folder in it, then every folder in the protected modules
 * returned by GetModules. It writes straight into the shared problem collection and does not use
 * the changes or the cancellation token.
 */
using System.Threading;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Checks
{
    [Service]
    class ProjectStructureCheck : IProjectCheck
    {
        public int Weight => 3;

        public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
        {
            project.Check(problems);

            // check all folders
            project.GetAllStorageObjects<IFolder>().ForEach(f => f.Check(problems));
            project
                .GetModules(ModuleTypeFilter.Protected, AppStoreModuleFilter.Both)
                .ForEach(m =>
                    m.GetAllStorageObjects<IFolder>().ForEach(f => f.Check(problems)));
        }

        /// <summary>
        /// Keeps no per-project state, so there is nothing to release.
        /// </summary>
        public void OnProjectClosed()
        {
        }
    }
}
