using System.Collections.Generic;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.PageGeneration;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews
{
	/// <summary>
	/// Canvas view of a list view: the widgets each item of the list shows, one under the other;
	/// widgets can be dropped in.
	/// </summary>
	public class ListViewView : EntityWidgetView<ListView>, IFormsContainerView
	{
		public ListViewView(IFormsContainerView container, ListView widget)
			: base(container, widget)
		{
		}

		protected override IViewHelper ConstructContentViewHelper()
		{
			var index = 0;
			return new WidgetContainerViewHelper(this, Element.Widgets, ref index,
				(position, widget) => ElementUtil.InsertChild(Element, Element.Widgets, position, widget, true), widget => Element.RemoveChild(widget), RenderCompact);
		}

		/// <summary>
		/// The members of the list view's entity, from which widgets are made when they are dragged
		/// in; without an entity the reason is given.
		/// </summary>
		protected override Result<List<Node>> GetConnectorNodes(bool draggable)
		{
			var entity = Element.Entity;
			if (entity == null)
				return Result.Failure<List<Node>>("The list view is not connected to an entity.");
			return Result.Success(ListUtil.New(entity.GetMemberTree(null, AttributeWidgetGenerator.AllowedAttributesConfig)));
		}

		public IEnumerable<IView> GetChildren(bool onlyVisible)
		{
			return ContentViewHelper.GetChildren();
		}

		public IView DeleteChild(IMoveableView childView)
		{
			return ContentViewHelper.RemoveChild(childView);
		}
	}
}
