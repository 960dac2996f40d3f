/*
 * Provides the shared property form for workflow tasks: a General box with the caption, controls
 * that subclasses add, and an Outcomes grid. The grid's buttons and row activation call the static
 * helper. The helper creates an outcome, opens an edit dialog for it, and inserts it only when
 * that dialog succeeds.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
	public abstract class WorkflowTaskForm<T> : DocumentObjectForm<T>
		where T : WorkflowTask

	{
		protected WorkflowTaskForm([NotNull] T element) : base(element)
		{
		}
		/// <summary>
		/// Sealed, so subclasses cannot change this layout. They add fields only through
		/// CollectTaskControls, which receives both the outer group and the General box.
		/// </summary>
		public sealed override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			var generalGroup = grp.AddGroupBox("General");
			generalGroup.AddTextBox("Caption", default(int?), true)
				.Get(() => Element.Caption)
				.Set(v => Element.Caption = v);

			CollectTaskControls(grp, generalGroup, uiForm);

			grp.AddGroupBox("Outcomes").AddGrid(
				"Outcomes",
				() => Element.Outcomes,
				obj =>
				{
					obj.AutoSelectFirstRow = false;
					obj.EnableSort = false;

					obj.AddToolNewButton(() => WorkflowTaskForm.AddOutcome(Element));

					obj.AddToolEditButton(o => WorkflowTaskForm.EditOutcome(o), "Edit");

					// Delete is enabled only when exactly one row is selected and the task has at
					// least two outcomes, so the last outcome cannot be removed here.
					obj.AddToolDeleteButton(outcome => WorkflowUtils.RemoveOutcome(Element, outcome))
						.Enabled(selection => 
							Result.Conditional(selection.Count == 1, "please select a single object")
							.And(Result.Conditional(Element.Outcomes.Count > 1, "Cannot remove the last outcome")));

					obj.AddToolSeparator();

					obj.AddToolMoveUpButton(Element.MoveOutcomeLeft);

					obj.AddToolMoveDownButton(Element.MoveOutcomeRight);

					obj.AddTextColumn("Name", 10, o => o.Caption).FixedWidth(false);

					// Activating a row opens the same edit dialog, and the grid is rebuilt only
					// after a successful edit so the Name column shows the new caption.
					obj.GetUnderlyingGrid().ActivateRow += delegate (object _, WorkflowTaskOutcome outcome) 
					{ 
						if (WorkflowTaskForm.EditOutcome(outcome))
						{
							obj.GetUnderlyingGrid().Rebuild();
						}
					};
				},
				150

			);
		}

		protected abstract void CollectTaskControls(IGroup group, IGroup generalGroup, IUIFrameworkForm uiForm);
	}

	internal static class WorkflowTaskForm
	{
		/// <summary>
		/// Returns null and leaves the list unchanged when the dialog is cancelled. A null index
		/// appends: with 3 outcomes, the new one goes in at 3.
		/// </summary>
		internal static WorkflowTaskOutcome AddOutcome(WorkflowTask task, int? index = null)
		{
			var newEventBasedOutcome = WorkflowUtils.CreateNewOutcome(task);
			if (!EditOutcome(newEventBasedOutcome))
			{
				return null;
			}

			task.Outcomes.Insert(index ?? task.Outcomes.Count, newEventBasedOutcome);
			return newEventBasedOutcome;
		}

		internal static bool EditOutcome(WorkflowTaskOutcome outcome)
		{
			return FormSpecUtil.ShowEtoDialogInTransaction(new WorkflowTaskOutcomeForm(outcome), outcome, "edit workflow outcome");
		}
	}
}
