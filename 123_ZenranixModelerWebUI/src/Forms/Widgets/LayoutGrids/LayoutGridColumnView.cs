using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutGrids
{
	/// <summary>
	/// View of one column of a layout grid row: its widgets one under the other, with a drop zone
	/// between them. The grid view gives it its width by the column's weight and lines the columns
	/// of a row up to the same height.
	/// </summary>
	internal class LayoutGridColumnView : MoveableView<LayoutGridColumn>, IDeterminesHeight, ICanGrowVertically, IFormsContainerView
	{
		private readonly bool renderCompact;
		private readonly WidgetContainerViewHelper contentsView;

		public LayoutGridColumnView(LayoutGridView container, LayoutGridColumn column, bool renderCompact)
			: base(container, column)
		{
			this.renderCompact = renderCompact;
			var zIndex = 0;
			contentsView = new WidgetContainerViewHelper(this, Element.Widgets, ref zIndex,
				(position, widget) => ElementUtil.InsertChild(Element, Element.Widgets, position, widget, true), widget => Element.RemoveChild(widget), renderCompact);
		}

		public override IMoveableView GetCopy()
		{
			return new LayoutGridColumnView((LayoutGridView)ContainerView, Zenranix.Modeler.Common.Replicator.MakeCopy(Element, null, typeof(LayoutGridRow)), renderCompact);
		}

		public Size CalculateSizeInner(Graphics graphics, int maxWidth)
		{
			contentsView.CalculateSize(graphics, maxWidth);
			// The column fills the width it is given, whatever its widgets take.
			return new Size(maxWidth, contentsView.Rectangle.Height);
		}

		public override void SetLocation(Graphics graphics, Point _location)
		{
			base.SetLocation(graphics, _location);
			contentsView.SetLocation(graphics, _location);
		}

		public void SetPreferredHeight(int preferredHeight)
		{
			contentsView.SetPreferredHeight(preferredHeight);
			Height = contentsView.Rectangle.Height;
		}

		public override void Paint(Graphics graphics)
		{
			base.Paint(graphics);
			contentsView.Paint(graphics);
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
