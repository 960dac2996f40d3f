/*
 * Contract for a component that checks a project and returns its problems.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Integration
{
    public interface IProjectCheckProvider
    {
		Zenranix.Modeler.Common.IProblems Check(Zenranix.Modeler.Core.IProject project);
    }
}
