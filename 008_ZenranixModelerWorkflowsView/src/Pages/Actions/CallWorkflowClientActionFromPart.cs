/*
 * Builds the property-form controls for a call-workflow client action: a workflow selector and two
 * yes/no radio choices. Each control reads and writes the wrapped action's properties directly
 * through getter and setter lambdas.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.Pages.Actions;

using static Zenranix.Modeler.Common.CommonSelectors;

namespace Zenranix.Modeler.Workflows.View.Pages.Actions
{
	internal class CallWorkflowClientActionFromPart : IClientActionFormPart
	{
		private readonly CallWorkflowClientAction action;

		public CallWorkflowClientActionFromPart(CallWorkflowClientAction action)
		{
			this.action = action;
		}

		public void CollectControls(IGroup grp)
		{
			grp
				.AddSelector<Workflow>("Workflow", workflow => SelectDocument(action, action.Workflow, true))
				.Get(() => action.Workflow)
				.Set(v => action.Workflow = v);

			// Close page and Commit are both given a default of true, shown as Yes.
			grp
				.AddRadioButtonsBool("Close page", "Yes", "No")
				.Get(() => action.ClosePage)
				.Set(v => action.ClosePage = v)
				.DefaultValue(true);

			grp
				.AddRadioButtonsBool("Commit", "Yes", "No")
				.Get(() => action.Commit)
				.Set(v => action.Commit = v)
				.DefaultValue(true);
		}
	}
}
