/*
 * Draws a tab container on the canvas as a strip of tab captions with only the active page's
 * widgets below it. The active page is read from the form view's view state on each use and
 * clamped to the pages there are. The helper for the widgets is built in the constructor, so it
 * stays tied to the page that was active then. With no pages there is no helper. Sizing then gives
 * just the header, and listing or deleting children gives nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.TabContainers
{
	/// <summary>
	/// View of a tab container: a strip with the captions of its pages, and below it the widgets
	/// of the active page. Which page is active is kept in the form view's view state.
	/// </summary>
	public class TabContainerView : ConditionallyVisibleWidgetView<TabContainer>, IFormsContainerView
	{
		/// <summary>
		/// Key under which the active index is stored in the view state for each tab container
		/// element.
		/// </summary>
		public const string ACTIVE_PAGE_INDEX = "ActiveTabPageIndex";
		/// <summary>
		/// Plain pixel values, without DPI scaling.
		/// </summary>
		private const int HEADER_HEIGHT = 22;
		private const int HEADER_PADDING = 8;

		private readonly WidgetContainerViewHelper contentsView;
		/// <summary>
		/// Set in SetContentLocation and read by Paint; it stays empty until the view is placed.
		/// </summary>
		private Rectangle headerRectangle;

		public TabContainerView(IFormsContainerView container, TabContainer widget)
			: base(container, widget)
		{
			var page = ActivePage;
			if (page != null)
			{
				var zIndex = 0;
				// The helper works on the active page's widgets and calls that page's insert and
				// remove.
				contentsView = new WidgetContainerViewHelper(this, page.Widgets, ref zIndex, page.InsertWidget, w => page.RemoveChild(w), RenderCompact, containerWidget: page);
			}
		}

		/// <summary>
		/// The index of the page shown, within the pages there are.
		/// </summary>
		public int ActivePageIndex
		{
			get
			{
				// A missing value, or one that is not an int, counts as 0.
				var index = this.GetFormView().ViewState.Get(Element, ACTIVE_PAGE_INDEX) as int? ?? 0;
				// For example, a stored 5 with three pages gives 2, and a negative value gives 0;
				// with no pages, Min gives -1 and Max lifts it to 0.
				return Math.Max(0, Math.Min(index, Element.TabPages.Count - 1));
			}
		}

		/// <summary>
		/// This guards the empty case, where index 0 would be out of range.
		/// </summary>
		private TabPage ActivePage => Element.TabPages.Count == 0 ? null : Element.TabPages[ActivePageIndex];

		protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
		{
			if (contentsView == null)
			{
				// With no pages, only the header strip is shown.
				return new Size(maxWidth, HEADER_HEIGHT);
			}
			contentsView.CalculateSize(graphics, maxWidth);
			return new Size(maxWidth, HEADER_HEIGHT + contentsView.Rectangle.Height);
		}

		protected override void SetContentLocation(Graphics graphics, Point location)
		{
			base.SetContentLocation(graphics, location);
			// The header strip spans the full inner width.
			headerRectangle = new Rectangle(location, new Size(InnerRectangle.Width, HEADER_HEIGHT));
			contentsView?.SetLocation(graphics, new Point(location.X, location.Y + HEADER_HEIGHT));
		}

		public override void Paint(Graphics graphics)
		{
			base.Paint(graphics);
			var x = headerRectangle.X;
			for (var i = 0; i < Element.TabPages.Count; i++)
			{
				var caption = Element.TabPages[i].Caption;
				// Each tab is as wide as its caption plus padding on both sides; for example, a
				// caption 40 wide gives a tab 56 wide.
				var width = (int) graphics.MeasureString(caption, SystemFonts.DefaultFont).Width + 2 * HEADER_PADDING;
				var tab = new Rectangle(x, headerRectangle.Y, width, HEADER_HEIGHT);
				// Only the active tab is filled white, marking it against the others.
				if (i == ActivePageIndex)
				{
					graphics.FillRectangle(Brushes.White, tab);
				}
				graphics.DrawRectangle(FormsDraw.LinePen, tab);
				graphics.DrawString(caption, SystemFonts.DefaultFont, Brushes.Black, tab.X + HEADER_PADDING, tab.Y + 3);
				x += width;
			}
			// A baseline runs under all the tabs across the whole header strip.
			graphics.DrawLine(FormsDraw.LinePen, headerRectangle.Left, headerRectangle.Bottom, headerRectangle.Right, headerRectangle.Bottom);
		}

		public IEnumerable<IView> GetChildren(bool onlyVisible)
		{
			// With no pages, the child list is empty.
			return contentsView?.GetChildren() ?? new IView[0];
		}

		public IView DeleteChild(IMoveableView childView)
		{
			// Returns null when there is no page to delete from.
			return contentsView?.RemoveChild(childView);
		}
	}
}
