/*
 * Validates the protected modules and stops the whole project check when the shared collection
 * holds any error. With weight -1 it runs first among the checks here, so an error from a
 * protected module prevents all later checks from running.
 */
using System.Threading;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Checks
{
    [Service]
    public class ProtectedModuleCheck : IProjectCheck
    {
        public int Weight => -1;

        public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
        {
            project.GetProtectedModules(true).ForEach(p => p.Check(problems));

            // if errors found, interrupt by throwing exception. Will be caught by ProjectChecker.
            if (problems.HasErrors)
            {
                throw new ProjectChecker.ProjectCheckInterruptException();
            }
        }

        public void OnProjectClosed()
        {
        }
    }
}
