/*
 * Provides the diagram view for one workflow task outcome and the service provider that creates
 * it. The view opens the outcome form for its properties and refuses deletion when it is the
 * task's only outcome. It also adds new outcomes beside itself inside an undo transaction named
 * "add outcome".
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
	public class WorkflowTaskOutcomeView : OutcomeView<WorkflowTaskOutcome>
	{
		public WorkflowTaskOutcomeView(WorkflowTaskOutcome element) : base(element)
		{
		}

		public override IDocumentObjectForm GetProperties()
		{
			return new WorkflowTaskOutcomeForm(Element);
		}

		public override bool CanBeDeleted()
		{
			return Element.Task.Outcomes.Count > 1;
		}

		public override void Delete()
		{
			WorkflowUtils.RemoveOutcome(Element.Task, Element);
		}

		protected override bool CanAddOutcome()
		{
			return true;
		}

		/// <summary>
		/// The new outcome takes this outcome's current index and pushes it right. If this outcome
		/// is at index 2, the new one goes in at 2, while AddOutcomeRight uses 3.
		/// </summary>
		protected override void AddOutcomeLeft()
		{
			UndoManager.TransactionDo(Element, "add outcome", delegate
			{
				var index = Element.Task.Outcomes.IndexOf(Element);
				return WorkflowTaskForm.AddOutcome(Element.Task, index) != null;
			});
		}

		protected override void AddOutcomeRight()
		{
			UndoManager.TransactionDo(Element, "add outcome", delegate
			{
				var index = Element.Task.Outcomes.IndexOf(Element);
				return WorkflowTaskForm.AddOutcome(Element.Task, index + 1) != null;
			});
		}
	}

	[Service]
	public class WorkflowTaskOutcomeViewProvider : WorkflowElementViewProvider<WorkflowTaskOutcome>
	{
		protected override WorkflowElementView<WorkflowTaskOutcome> CreateView(WorkflowTaskOutcome element)
		{
			return new WorkflowTaskOutcomeView(element);
		}
	}
}
