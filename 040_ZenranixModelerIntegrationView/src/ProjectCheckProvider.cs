/*
 * Runs a project's error check under a progress indicator. Collected usages seed the Problems
 * container, project.Check then fills it, and Check returns it.
 */
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration.View
{
	public class ProjectCheckProvider : IProjectCheckProvider
	{
		public IProblems Check(IProject project)
		{
			// Assigned inside the lambda, so it stays null unless the action runs.
			IProblems problems = null;
			ProgressUtil.Do("Check for errors", () =>
			{
				problems = new Problems(project.CollectUsages());
				project.Check(problems);
			});
			return problems;
		}
	}
}
