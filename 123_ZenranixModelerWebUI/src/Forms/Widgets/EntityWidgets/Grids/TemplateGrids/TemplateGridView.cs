using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.PageGeneration;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Node = Zenranix.Modeler.Controls.Tree.Node;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.TemplateGrids
{
	/// <summary>
	/// Canvas view of a template grid: its control bar above the contents of one cell, which is
	/// repeated (washed over) for the other columns; widgets are dropped into the first cell.
	/// </summary>
	public class TemplateGridView : GridView<TemplateGrid>
	{
		public TemplateGridView(IFormsContainerView container, TemplateGrid widget)
			: base(container, widget)
		{
		}

		protected override IViewHelper ConstructContentViewHelper()
		{
			var index = 0;
			return new TopBottomViewHelper(new GridControlBarViewHelper(new GridControlBarView(this)), new TemplateGridContentsView(this, ref index));
		}

		public override IEnumerable<IView> GetChildren(bool onlyVisible)
		{
			return ContentViewHelper.GetChildren();
		}

		public override IView DeleteChild(IMoveableView childView)
		{
			return ContentViewHelper.RemoveChild(childView);
		}

		/// <summary>
		/// The members of the grid's entity, from which widgets are made when they are dragged into
		/// the cell; null, with the reason, when the grid has no entity.
		/// </summary>
		public override List<Node> GetConnectorNodes(ref string disableReason)
		{
			var nodes = GetConnectorNodes(false);
			if (!nodes.Successful)
			{
				disableReason = nodes.ErrorMessage;
				return null;
			}
			return nodes.Value;
		}

		protected override Result<List<Node>> GetConnectorNodes(bool draggable)
		{
			var entity = Element.Entity;
			if (entity == null)
				return Result.Failure<List<Node>>("The template grid is not connected to an entity.");
			return Result.Success(ListUtil.New(entity.GetMemberTree(null, AttributeWidgetGenerator.AllowedAttributesConfig)));
		}

		/// <summary>
		/// Widgets go into the cell through its drop zones; the grid itself takes nothing.
		/// </summary>
		public override Result Accepts(object obj)
		{
			return Result.Failure("Drop widgets into the cell of the template grid.");
		}

		public override void Drop(object obj, Point location)
		{
		}
	}
}
