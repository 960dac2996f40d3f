/*
 * View model for a flow. It opens a FlowForm for properties and offers a context-menu reset for
 * failed task outcomes. Deleting and resetting both run through the undo manager.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
	public class FlowView : WorkflowElementView<Flow>, IContextMenu
	{
		public FlowView(Flow element) : base(element)
		{
		}

		/// <summary>
		/// Mirrors the two cases FlowForm builds a part for, so properties are offered only when
		/// the form has controls to show.
		/// </summary>
		public override bool HasProperties => Element.Value is TaskOutcomeValue || Element.From is ExclusiveSplitActivity;

		public override IDocumentObjectForm GetProperties()
		{
			return new FlowForm(Element);
		}

		public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
		{
			var items = new List<MenuItemModel>();
			// Reset is only offered for flows from a workflow task whose outcome check failed;
			// otherwise the list stays empty.
			if (Element.From is WorkflowTask)
			{
				var outcome = Element.CheckOutcome();
				if (outcome.Failed)
				{
					items.Add(new ActionMenuItemModel("Reset outcome value", ResetOutcome));
				}
			}
			return items;
		}

		public override bool CanBeDeleted()
		{
			return true;
		}

		public override void Delete()
		{
			// Removal goes through the flow's container, so the container no longer holds it, and
			// it can be undone.
			UndoManager.Do(Element, @"delete", () => WorkflowUtils.RemoveFlow(Element.Container, Element));
		}

		private void ResetOutcome()
		{
			UndoManager.Do(Element, @"reset outcome value", Element.ResetOutcome);
		}
	}
}
