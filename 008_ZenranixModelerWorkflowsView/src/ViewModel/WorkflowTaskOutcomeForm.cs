/*
 * Offers two ways to edit a workflow task outcome's caption. One is a full document-object form,
 * and the other is a lighter part bound to an outcome it holds. Both add the same General box with
 * one caption text box, read and written through lambdas.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
	public class WorkflowTaskOutcomeForm : DocumentObjectForm<WorkflowTaskOutcome> {

		public WorkflowTaskOutcomeForm([NotNull] WorkflowTaskOutcome element) : base(element)
		{
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddGroupBox("General").AddTextBox("Caption", default(int?), true)
				.Get(() => Element.Caption)
				.Set(v => Element.Caption = v);
		}
	}

	internal class WorkflowTaskOutcomeFormPart
	{
		readonly WorkflowTaskOutcome outcome;

		public WorkflowTaskOutcomeFormPart(WorkflowTaskOutcome outcome) {
			this.outcome = outcome;
		}

		public void CollectControls(IGroup group)
		{
			group.AddGroupBox("General").AddTextBox("Caption", default(int?), true)
				.Get(() => outcome.Caption)
				.Set(v => outcome.Caption = v);
		}
	}
}
