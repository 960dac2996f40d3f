/*
 * Property form for a flow. It picks at most one part: an outcome part when the flow's value is a
 * task outcome, otherwise a decision part when the flow starts at an exclusive split. Other flows
 * get no part and show no controls.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Common;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
	internal sealed class FlowForm : DocumentObjectForm<Flow>
	{
		private readonly IFlowFormPart outcomeFormPart;

		public FlowForm([NotNull] Flow element) : base(element)
		{
			if (element.Value is TaskOutcomeValue taskOutcome)
			{
				outcomeFormPart = new WorkflowTaskOutcomeFormPart(taskOutcome.Outcome);
			}
			else if (element.From is ExclusiveSplitActivity exclusiveSplitActivity)
			{
				outcomeFormPart = new DecisionFlowFormPart(exclusiveSplitActivity, element);
			}
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			outcomeFormPart?.CollectControls(grp);
		}

		public override bool OnOKPressed()
		{
			if (!base.OnOKPressed())
			{
				return false;
			}
			// Base validation runs first; with no part, OK is accepted.
			return outcomeFormPart?.OnOKPressed() ?? true;
		}
	}
}
