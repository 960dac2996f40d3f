/*
 * Editor view for the data view action button. It accepts dropped microflows and pages and turns a
 * drop into a client action inside one undo step. It registers the action's tasks ahead of the
 * base tasks and opens the action button properties form.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using System.Drawing;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar
{
	internal class DataViewActionButtonView : DataViewControlBarButtonView<DataViewActionButton>, IConnectorTarget, IDragDropTarget
	{
		public DataViewActionButtonView(DataViewControlBarView container, DataViewActionButton element) : base(container, element) { }

		public Result Accepts(object obj)
		{
			// Only microflows and pages are accepted; any other object is refused with this
			// message.
			return Result.Conditional(obj is Microflow || obj is Page, "Action buttons accept pages and microflows.");
		}

		public void Drop(object obj, Point location)
		{
			// The new action is built from the dropped object and assigned to Element.Action. The
			// whole change runs as one undo step labelled with the dropped object's type
			// description.
			UndoManager.Do(Element, "drop " + Description.Type(obj, true), () => ClientActionUtil.CreateActionFrom(Element, obj).Apply(v => Element.Action = v, null));
		}

		protected override IDocumentObjectForm GetPropertiesFormObject()
		{
			return new DataViewActionButtonForm(this);
		}

		public override void RegisterTasks(TaskRegistry registry, TabbedEditorControl tabbedEditor, Point location)
		{
			// Action tasks are registered before the base tasks. The pointer lets those tasks read
			// and replace Element.Action.
			ClientActionUtil.RegisterTasks(registry, PointerUtil.New<ClientAction>(() => Element.Action, v => Element.Action = v), false);
			base.RegisterTasks(registry, tabbedEditor, location);
		}

		public System.Collections.Generic.List<Node> GetConnectorNodes(ref string disableReason)
		{
			// Targets come from the action target nodes for this element; disableReason is left
			// unchanged.
			return SelectorUtil.GetActionTargetNodes(Element, true);
		}
	}
}
