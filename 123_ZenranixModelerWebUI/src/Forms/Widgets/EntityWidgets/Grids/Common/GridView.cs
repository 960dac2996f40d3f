using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Node = Zenranix.Modeler.Controls.Tree.Node;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common
{
	/// <summary>
	/// Canvas view shared by the grids (data grid, template grid): an entity widget view of a grid
	/// that holds the views of its parts (control bar, rows) and takes what is dragged onto it. Each
	/// grid's view lays out its own parts.
	/// </summary>
	public abstract class GridView<TWidget> : EntityWidgetView<TWidget>, IGridView
		where TWidget : Grid
	{
		protected GridView(IFormsContainerView container, TWidget widget)
			: base(container, widget)
		{
		}

		public Grid Grid
		{
			get { return Element; }
		}

		public abstract IEnumerable<IView> GetChildren(bool onlyVisible);

		public abstract IView DeleteChild(IMoveableView childView);

		public abstract List<Node> GetConnectorNodes(ref string disableReason);

		public abstract Result Accepts(object obj);

		public abstract void Drop(object obj, Point location);
	}
}
