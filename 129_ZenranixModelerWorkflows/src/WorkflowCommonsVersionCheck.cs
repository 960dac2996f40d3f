/*
 * Reports an error when the project contains a WorkflowCommons module that is recognised as the
 * older, incompatible version. The check looks up the module by name across all module types. It
 * treats the module as that older version if it holds a microflow with either of two specific
 * names. The error is then attached to the module.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Microflows;
using System.Linq;
using System.Threading;

namespace Zenranix.Modeler.Workflows
{
	[Service]
	public class WorkflowCommonsVersionCheck: Projects.Checks.IProjectCheck
	{
		public int Weight => 4;

		public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
		{
			var workflowCommons = project
				.GetModules(ModuleTypeFilter.All, AppStoreModuleFilter.Both)
				.FirstOrDefault(m => m.Name == "WorkflowCommons");

			if (workflowCommons == null)
			{
				return;
			}

			var workflowsCommonsMicroflowNames = new[] { "OCh_Workflow_State", "OCh_WorkflowUserTask_State" };

			// One matching microflow is enough to flag the module.
			var isV1 = workflowCommons.GetDocuments<IMicroflowBase>().Any(m => workflowsCommonsMicroflowNames.Contains(m.Name));

			if(!isV1)
			{
				return;
			}

			// The message uses the module's app store version and name, and the problem is placed
			// at that module.
			problems
			.AddError(ProblemDescriptions.CE4271__VERSION_MODULE_NOT_COMPATIBLE_WITH_THIS_ZENRANIX_VERSION(workflowCommons.AppStoreVersion, workflowCommons.Name, "Workflow Commons"))
			.AtModule(workflowCommons);
		}

		public void OnProjectClosed()
		{
		}
	}
}
