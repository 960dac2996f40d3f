/*
 * Draws a container widget on the canvas by handing its child widgets to a
 * WidgetContainerViewHelper. The helper sizes, places and lists the child views, and it inserts or
 * removes children through the container's own methods. Content size, location and preferred
 * height are all passed to the helper, so the view's area follows the helper's rectangle.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.DivContainers
{
	/// <summary>
	/// View of a container: an outline around its widgets, which are laid out one under the other
	/// with a drop zone between them.
	/// </summary>
	public class DivContainerView : ConditionallyVisibleWidgetView<DivContainer>, IFormsContainerView
	{
		private readonly WidgetContainerViewHelper contentsView;

		public DivContainerView(IFormsContainerView container, DivContainer widget)
			: base(container, widget)
		{
			var zIndex = 0;
			// Inserts and removals from the canvas go to the model container's InsertWidget and
			// RemoveChild.
			contentsView = new WidgetContainerViewHelper(this, Element.Widgets, ref zIndex, Element.InsertWidget, widget1 => Element.RemoveChild(widget1), RenderCompact);
		}

		protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
		{
			contentsView.CalculateSize(graphics, maxWidth);
			return contentsView.Rectangle.Size;
		}

		protected override void SetContentLocation(Graphics graphics, Point location)
		{
			base.SetContentLocation(graphics, location);
			contentsView.SetLocation(graphics, location);
		}

		public override void SetPreferredHeight(int preferredHeight)
		{
			contentsView.SetPreferredHeight(preferredHeight);
			// The view's height follows the height the helper ends up with.
			Height = contentsView.Rectangle.Height;
		}

		public IEnumerable<IView> GetChildren(bool onlyVisible)
		{
			return contentsView.GetChildren();
		}

		public IView DeleteChild(IMoveableView childView)
		{
			return contentsView.RemoveChild(childView);
		}
	}
}
