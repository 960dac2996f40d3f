using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
	public class WorkflowTaskOutcomeView : OutcomeView<WorkflowTaskOutcome>, IDeletableView
	{
		public WorkflowTaskOutcomeView(WorkflowTaskOutcome element) : base(element)
		{
		}

		public override IDocumentObjectForm GetProperties()
		{
			return new WorkflowTaskOutcomeForm(Element);
		}

		/// <summary>
		/// Blocks deletion of the only outcome, matching the grid's delete rule.
		/// </summary>
		public bool CanBeDeleted()
		{
			return Element.Task.Outcomes.Count > 1;
		}

		public Option<IWorkflowElement> Delete()
		{
			WorkflowUtils.RemoveOutcome(Element.Task, Element);
			return Option.None;
		}

		public override List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
		{
			var items = new List<MenuItemModel>
			{
				new ActionMenuItemModel("Add outcome left…", AddOutcomeLeft, enabled: CanAddOutcome()),
				new ActionMenuItemModel("Add outcome right…", AddOutcomeRight, enabled: CanAddOutcome()),
				new SeparatorMenuItemModel()
			};
			items.AddRange(base.GetExtraContextMenuItems(editor, locationX, locationY));
			return items;
		}

		protected bool CanAddOutcome()
		{
			return true;
		}

		protected void AddOutcomeLeft()
		{
			// If the callback returns false because the dialog returned false, nothing is
			// inserted.
			UndoManager.TransactionDo(Element, "add outcome", delegate
			{
				// Inserting at the element's own index places the new outcome before it, e.g. at 2
				// it becomes third and this one moves to fourth.
				var index = Element.Task.Outcomes.IndexOf(Element);
				return WorkflowTaskForm.AddOutcome(Element.Task, index) != null;
			});
		}

		protected void AddOutcomeRight()
		{
			UndoManager.TransactionDo(Element, "add outcome", delegate
			{
				var index = Element.Task.Outcomes.IndexOf(Element);
				// Index + 1 places it directly after this outcome; for the last one that equals
				// Count, which appends.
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
