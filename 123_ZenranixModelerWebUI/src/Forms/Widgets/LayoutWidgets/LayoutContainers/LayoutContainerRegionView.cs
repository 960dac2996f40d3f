/*
 * Lays out and draws one region of a scroll container in the form editor. Sizing and placement
 * pass through to a MaybeWidgetViewHelper holding the region's widget view, keeping room on the
 * right for a drawn scroll bar when one is shown; the same helper lists and removes children. As a
 * drop zone, the view accepts one widget of a registered type into an empty region and sets it
 * through an undo-aware call. Painting adds a hatch for collapsible sidebars and a mock scroll
 * bar. Deleting disables the region on the container as an undo step.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.DropZones;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Tasks;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers
{
	internal class ScrollContainerRegionView : FormsElementView<ScrollContainerRegion>, IFormsContainerView,
	                                           IDropZoneWithAdd, ICanGrowVertically, IDeterminesHeight
	{
		/// <summary>
		/// Static and shared by every region view, and painted over collapsible regions.
		/// </summary>
		private static readonly Brush collapsibleBrush = new HatchBrush(
			HatchStyle.LargeCheckerBoard, Color.White, Color.LightGray);

		private const int SCROLL_BAR_WIDTH = 10;

		private readonly MaybeWidgetViewHelper contentsView;
		private readonly bool isIncognito;

		public ScrollContainerRegionView(ScrollContainerView container, ScrollContainerRegion element)
			: base(container, element)
		{
			// Compact rendering is read from the container view once here, so the margin handed to
			// the helper and the scroll bar decision stay fixed for this view's life.
			isIncognito = container.RenderCompact;
			int zero = 0;
			// Margin is evaluated here, once, against the widget present at construction.
			contentsView = new MaybeWidgetViewHelper(this, Element.MaybeWidget, ref zero, isIncognito, Margin, 32);
		}

		/// <summary>
		/// The bar shows only in full rendering, when the container scrolls per region, the region
		/// is a sidebar or center or has a fixed size, and its widget is not itself a scroll
		/// container scrolling per region. For nested per-region scrolling, only the inner bar is
		/// drawn.
		/// </summary>
		private bool ShowScrollBar
		{
			get
			{
				if (isIncognito)
					return false;
				return
					Element.Container.ScrollBehavior == ScrollBehavior.PerRegion &&
					(!Element.IsTopOrBottom || Element.SizeMode != SizeMode.Auto) &&
					!(Element.Widget as ScrollContainer).Apply(lc => lc.ScrollBehavior == ScrollBehavior.PerRegion);
			}
		}

		/// <summary>
		/// Full rendering uses 8. Compact rendering uses 4, or 0 when the widget is a scroll
		/// container or is a placeholder whose stored view helper has a compact scroll container
		/// view as its first child.
		/// </summary>
		private int Margin
		{
			get
			{
				if (isIncognito)
				{
					if (Element.Widget is ScrollContainer) return 0;
					var placeholder = Element.Widget as Placeholder;
					if (placeholder != null)
					{
						var actualWidget = Container.GetFormView().
						                             ViewState.Get(placeholder, "PlaceHolderActualViewHelper")
						                    as MaybeWidgetViewHelper;
						if (actualWidget.Apply(mwv => (mwv.GetChildren().FirstOrDefault() as ScrollContainerView).Apply(
							lcv => lcv.RenderCompact)))
						{
							return 0;
						}
					}
					return 4;
				}
				return 8;
			}
		}

		protected override IDocumentObjectForm GetPropertiesFormObject()
		{
			return new ScrollContainerRegionForm(Element);
		}

		/// <summary>
		/// The bar width is taken off the width given to the contents and added back afterwards.
		/// With maxWidth 300 and the bar shown, the contents get 290; if they report 250 wide, the
		/// region reports 260.
		/// </summary>
		public Size CalculateSizeInner(Graphics graphics, int maxWidth)
		{
			var scrollBarWidth = ShowScrollBar ? SCROLL_BAR_WIDTH : 0;
			var size = contentsView.CalculateSize(graphics, maxWidth - scrollBarWidth);
			return new Size(size.Width + scrollBarWidth, size.Height);
		}

		/// <summary>
		/// Height is set first so the contents get the same height the region keeps.
		/// </summary>
		public void SetPreferredHeight(int preferredHeight)
		{
			Height = preferredHeight;
			contentsView.SetPreferredHeight(Height);
		}

		public override void SetLocation(Graphics graphics, Point location)
		{
			base.SetLocation(graphics, location);
			contentsView.SetLocation(graphics, location);
		}

		/// <summary>
		/// Accepts only a forms view whose element type is registered as a widget type, and only
		/// while the region holds no widget.
		/// </summary>
		public bool CanInsertElement(IMoveableView elementView)
		{
			var formsView = elementView as IFormsView;
			return formsView != null && Element.Widget == null &&
			       Plugins.PluginBase<WidgetTypeRegistry>.Instance.
				       GetWidgetType(formsView.ElementType) != null;
		}

		public void InsertElement(IMoveableView elementView)
		{
			var widgetView = (IWidgetView) elementView;
			DropZoneUtil.UndoAwareSetElement(this, widgetView, () => Element.Widget = widgetView.Widget);
		}

		public IEnumerable<WidgetTypeCategory> GetToolbarCategories()
		{
			return this.GetFormView().GetToolbarCategories();
		}

		public IFormsContainerView GetElementContainerView()
		{
			return this;
		}

		public IEnumerable<IView> GetChildren(bool onlyVisible)
		{
			return contentsView.GetChildren();
		}

		public IView DeleteChild(IMoveableView childView)
		{
			return contentsView.RemoveChild(childView);
		}

		public IFormsElementContainer ElementContainer
		{
			get { return Element; }
		}

		/// <summary>
		/// The hatch is drawn after the base paint, and the scroll bar is drawn last, on top of it.
		/// </summary>
		public override void Paint(Graphics graphics)
		{
			base.Paint(graphics);

			if (Element.Collapsible)
				graphics.FillRectangle(collapsibleBrush, Rectangle);

			if (!ShowScrollBar)
				return;

			// The bar is a 10-pixel strip on the right edge. With a height of 100, the two dots
			// sit 20 and 40 below the top and are joined by a 5-wide bar.
			var scrollBarRect = new Rectangle(
				Rectangle.Right - SCROLL_BAR_WIDTH,
				Rectangle.Top,
				SCROLL_BAR_WIDTH,
				Rectangle.Height);
			var scrollDot1 = scrollBarRect.GetTopCenter() + new Size(0, (int) (0.2*scrollBarRect.Height));
			var scrollDot2 = scrollBarRect.GetTopCenter() + new Size(0, (int) (0.4*scrollBarRect.Height));
			graphics.FillRectangleGradient(
				scrollBarRect, Color.LightGray, Color.White, LinearGradientMode.Horizontal);

			// Each dot rectangle is moved half a pixel up and left before it is filled.
			graphics.FillEllipse(Brushes.DarkGray, ShiftRectangle(DrawUtil.GetRectangle(scrollDot1, new Size(5, 5)), -0.5f));
			graphics.FillEllipse(Brushes.DarkGray, ShiftRectangle(DrawUtil.GetRectangle(scrollDot2, new Size(5, 5)), -0.5f));
			graphics.FillRectangle(Brushes.DarkGray,
				new RectangleF(scrollDot1.X - 2.5f, scrollDot1.Y, 5, scrollDot2.Y - scrollDot1.Y));
		}

		private RectangleF ShiftRectangle(Rectangle rect, float delta)
		{
			return new RectangleF(rect.X + delta, rect.Y + delta, rect.Width, rect.Height);
		}

		/// <summary>
		/// Only the center region cannot be deleted.
		/// </summary>
		public bool CanBeDeleted()
		{
			return !(Element.Position == RegionPosition.Center);
		}

		/// <summary>
		/// Deleting only turns this position off on the container, inside one undo step, and
		/// returns the container view.
		/// </summary>
		public IView Delete()
		{
			UndoManager.Do(Element, "remove region", () => Element.Container.SetEnabled(Element.Position, false));
			return Container;
		}

		/// <summary>
		/// These explicit implementations pass IFormsView's width and height straight to the view's
		/// own.
		/// </summary>
		int IFormsView.Width
		{
			get { return Width; }
			set { Width = value; }
		}

		int IFormsView.Height
		{
			get { return Height; }
			set { Height = value; }
		}
	}
}
