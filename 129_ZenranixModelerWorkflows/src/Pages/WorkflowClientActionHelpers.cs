/*
 * Extension method that treats a client action as workflow-related when it is one of four workflow
 * client action types. It uses `is` tests, so subclasses of those types also match.
 */
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.Pages.Actions;

namespace Zenranix.Modeler.Workflows.Pages
{
	public static class WorkflowClientActionHelpers
	{
		public static bool IsWorkflowClientAction(this ClientAction action)
		{
			return action is CallWorkflowClientAction ||
				action is SetTaskOutcomeClientAction ||
				action is OpenWorkflowClientAction ||
				action is OpenUserTaskClientAction;
		}
	}
}
