/*
 * Reports merge conflicts as a project check: it scans every storage unit in the project with
 * ConflictUtil.IsConflicted and, if at least one is conflicted, adds one error for the whole
 * project, however many units are conflicted.
 */
using System.Linq;
using System.Threading;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Checks
{
    /// <summary>
    /// Check which checks if there are merge conflicts in the specified project.
    /// </summary>
    [Service]
    public class ConflictCheck : IProjectCheck
    {
        public int Weight
        {
            get { return 2; }
        }

        public void Check(IProject project, ProjectChanges changes, IProblems problems, System.Threading.CancellationToken cancellationToken)
        {
            // The query is lazy, and Any below stops at the first conflicted unit, so scanning
            // ends as soon as a conflict is found.
            var conflictedUnits = project.GetAllStorageObjects<IStorageUnit>().Where(ConflictUtil.IsConflicted);
            if (conflictedUnits.Any())
            {
                problems.AddError(ProblemDescriptions.CE0137__THERE_ARE_MERGE_CONFLICTS_IN_THIS("project"));
            }
        }

        public void OnProjectClosed()
        {
        }
    }
}
