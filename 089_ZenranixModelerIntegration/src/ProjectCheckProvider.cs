/*
 * Runs project.Check inside ProgressUtil.Do under the label "Check for errors" and returns the
 * problems it collected.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.UIFramework.Progress;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Checks the project for errors.
	/// </summary>
	public class ProjectCheckProvider : IProjectCheckProvider
	{
		public IProblems Check(IProject project)
		{
			IProblems problems = null;
			// problems is assigned inside the lambda, so the result is null if Do never invokes
			// it.
			ProgressUtil.Do("Check for errors", () => problems = project.Check());
			return problems;
		}
	}
}
