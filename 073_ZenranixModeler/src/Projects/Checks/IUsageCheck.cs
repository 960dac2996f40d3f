/*
 * Checks usages in a project against the given ProjectChanges and returns IProblems.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Changes;

namespace Zenranix.Modeler.Projects.Checks
{
    internal interface IUsageCheck
    {
        IProblems CheckUsages(IProject project, ProjectChanges changes);
    }
}
