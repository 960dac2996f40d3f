/*
 * Checks a project and returns the problems it finds as IProblems.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Projects.Checks
{
    using Zenranix.Modeler.Microflows;
    using Zenranix.Modeler.Utility.Performance;

    public interface IProjectChecker
    {
        IProblems Check(IProject project);
    }
}
