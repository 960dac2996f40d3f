using System.Collections.Generic;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.PageGeneration;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews
{
	/// <summary>
	/// Canvas view of a data view: its widgets one under the other, with its footer widgets (the
	/// buttons) below them; widgets can be dropped in both.
	/// </summary>
	public class DataViewView : EntityWidgetView<DataView>, IFormsContainerView
	{
		public DataViewView(IFormsContainerView container, DataView widget)
			: base(container, widget)
		{
		}

		protected override IViewHelper ConstructContentViewHelper()
		{
			var index = 0;
			var widgetsView = new WidgetContainerViewHelper(this, Element.Widgets, ref index,
				(position, widget) => ElementUtil.InsertChild(Element, Element.Widgets, position, widget, true), widget => Element.RemoveChild(widget), RenderCompact);
			var footerView = new WidgetContainerViewHelper(this, Element.FooterWidgets, ref index,
				(position, widget) => ElementUtil.InsertChild(Element, Element.FooterWidgets, position, widget, true), widget => Element.RemoveChild(widget), RenderCompact);
			return new TopBottomViewHelper(widgetsView, footerView);
		}

		/// <summary>
		/// The members of the data view's entity, from which widgets are made when they are dragged
		/// in; without an entity the reason is given.
		/// </summary>
		protected override Result<List<Node>> GetConnectorNodes(bool draggable)
		{
			var entity = Element.Entity;
			if (entity == null)
				return Result.Failure<List<Node>>("The data view is not connected to an entity.");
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
