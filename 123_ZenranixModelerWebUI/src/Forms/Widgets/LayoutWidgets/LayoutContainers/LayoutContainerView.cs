/*
 * Draws a ScrollContainer in the form editor as a grid of a center region plus optional top,
 * bottom, left and right regions. The constructor builds a tree of view helpers once. In Headline
 * mode the top and bottom rows span the full width. In Sidebar mode the side columns span the full
 * height. Unless RenderCompact is set, the grid is wrapped with a header strip above and a width
 * caption below. Sizing, placement, painting and child handling all go through that outer helper,
 * while the overlay and the action buttons use the kept grid and edge helpers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.FormEditorControls.ActionButtons;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using Zenranix.Modeler.WebUI.Properties;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers
{
	public class ScrollContainerView : WidgetView<ScrollContainer>, IFormsContainerView
	{
		/// <summary>
		/// Outermost helper, decorated unless compact; every size, location, paint and child call
		/// goes through it.
		/// </summary>
		readonly IViewHelper viewHelper;
		/// <summary>
		/// The bare region grid; PaintOverlay frames this rectangle rather than the decorated one.
		/// </summary>
		readonly IViewHelper layoutViewHelper;
		/// <summary>
		/// The edge helpers are kept so PaintOverlay can draw dividers along their inner edges.
		/// </summary>
		readonly ViewHelperAndWeight leftColumn;
		readonly ViewHelperAndWeight rightColumn;
		readonly ViewHelperAndWeight topRow;
		readonly ViewHelperAndWeight bottomRow;

		static readonly Image switchLayouyModeIcon = Resources.LayoutSwitchMode;
		static readonly Image addHeaderIcon = Resources.LayoutAddHeader;
		static readonly Image addFooterIcon = Resources.LayoutAddFooter;
		static readonly Image addLeftSidebarIcon = Resources.LayoutAddLeftSidebar;
		static readonly Image addRightSidebarIcon = Resources.LayoutAddRightSidebar;
		static readonly Image removeHeaderIcon = Resources.LayoutRemoveHeader;
		static readonly Image removeFooterIcon = Resources.LayoutRemoveFooter;
		static readonly Image removeLeftSidebarIcon = Resources.LayoutRemoveLeftSidebar;
		static readonly Image removeRightSidebarIcon = Resources.LayoutRemoveRightSidebar;

		public ScrollContainerView(IFormsContainerView container, ScrollContainer widget)
			: base(container, widget)
		{
			// The center has no size of its own; its weight is whatever is left after the side
			// columns.
			var center = CreateViewHelper(Element.Center);
			leftColumn = CreateWeightedViewHelper(Element.Left, false);
			rightColumn = CreateWeightedViewHelper(Element.Right, false);
			topRow = CreateWeightedViewHelper(Element.Top, true);
			bottomRow = CreateWeightedViewHelper(Element.Bottom, true);

			const int totalColumnWidth = 100;
			var columns = ListUtil.New(leftColumn, rightColumn);
			// Only weight-based side columns are subtracted, and pixel ones are ignored. For
			// example, a left weight of 20 and a missing right region (weight 0) leave 80 for the
			// center.
			var widthWithoutAutoViewHelpers = totalColumnWidth - columns.Where(c => c.Length.Unit == UnitEnum.Weight).Sum(c => c.Length.Value);

			const int totalRowHeight = 100;
			var rows = ListUtil.New(topRow, bottomRow);
			// Top and bottom rows are either 40 pixels or weight 0, so this always comes to 100.
			var heightWithoutAutoViewHelpers = totalRowHeight - rows.Where(c => c.Length.Unit == UnitEnum.Weight).Sum(c => c.Length.Value);

			// Headline: the rows are stacked, and the side columns live only inside the middle
			// row.
			if (Element.LayoutMode == LayoutModeType.Headline)
			{
				var centerColumn = new ViewHelperAndWeight(new QualifiedLength(widthWithoutAutoViewHelpers, UnitEnum.Weight), center);
				var middleRow = new ViewHelperAndWeight(
					new QualifiedLength(heightWithoutAutoViewHelpers, UnitEnum.Weight),
					new ColumnViewHelper(ListUtil.New(leftColumn, centerColumn, rightColumn)));

				layoutViewHelper = new RowViewHelper(topRow, middleRow, bottomRow);
			}
			else
			{
				// Sidebar
				var middleRow = new ViewHelperAndWeight(new QualifiedLength(heightWithoutAutoViewHelpers, UnitEnum.Weight), center);
				// Sidebar: the rows are stacked inside the center column, so the side columns run
				// the full height.
				var centerColumn = new ViewHelperAndWeight(
					new QualifiedLength(widthWithoutAutoViewHelpers, UnitEnum.Weight),
					new RowViewHelper(topRow, middleRow, bottomRow));

				layoutViewHelper = new ColumnViewHelper(ListUtil.New(leftColumn, centerColumn, rightColumn));
			}

			// Non-compact views get the header on top, then the grid, then the width caption.
			viewHelper = RenderCompact
							? layoutViewHelper
							: new TopBottomViewHelper(new HeaderView(this), new TopBottomViewHelper(layoutViewHelper, new WidthView(Element), true), true);
		}

		ViewHelperAndWeight CreateWeightedViewHelper(ScrollContainerRegion region, bool vertical)
		{
			return new ViewHelperAndWeight(ConvertRegionSize(region, vertical), CreateViewHelper(region));
		}

		IViewHelper CreateViewHelper(ScrollContainerRegion region)
		{
			// A missing region still gets an empty helper, so every slot in the grid and every
			// divider in PaintOverlay has a rectangle.
			return region == null
						? new EmptyViewHelper()
						: new ViewHelperFromDeterminesHeight(new ScrollContainerRegionView(this, region));
		}

		/// <summary>
		/// Missing regions get weight 0, and top and bottom regions get a fixed 40 pixels whatever
		/// their size mode. A Pixels side region shows as weight 25 regardless of its stored size.
		/// A Percentage side region shows as 200 pixels when collapsible, and otherwise as a weight
		/// equal to its Size.
		/// </summary>
		static QualifiedLength ConvertRegionSize(ScrollContainerRegion region, bool vertical)
		{
			if (region == null)
			{
				// Zero weight: a missing region takes no space
				return new QualifiedLength(0, UnitEnum.Weight);
			}

			if (vertical)
			{
				return new QualifiedLength(40, UnitEnum.Pixels);
			}

			// Auto and any other mode on a side region reach the default case and throw.
			switch (region.SizeMode)
			{
				case SizeMode.Pixels:
					return new QualifiedLength(25, UnitEnum.Weight);
				case SizeMode.Percentage:
					return region.Collapsible
								? new QualifiedLength(200, UnitEnum.Pixels)
								: new QualifiedLength(region.Size, UnitEnum.Weight);
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		protected override IDocumentObjectForm GetPropertiesFormObject()
		{
			return new ScrollContainerForm(this);
		}

		public override Size CalculateSizeInner(Graphics graphics, int maxWidth)
		{
			// The helper must lay itself out before its rectangle is read.
			viewHelper.CalculateSize(graphics, maxWidth);
			var size = viewHelper.Rectangle.Size;
			return new Size(size.Width, viewHelper.Rectangle.Size.Height);
		}

		public override void SetLocation(Graphics graphics, System.Drawing.Point location)
		{
			// The helper tree is placed at the same origin as this view.
			base.SetLocation(graphics, location);
			viewHelper.SetLocation(graphics, location);
		}

		public IEnumerable<IView> GetChildren(bool onlyVisible)
		{
			return viewHelper.GetChildren();
		}

		public IView DeleteChild(IMoveableView childView)
		{
			return viewHelper.RemoveChild(childView);
		}

		public override void SetPreferredHeight(int preferredHeight)
		{
			base.SetPreferredHeight(preferredHeight);
			// The helper may settle on a different height than requested, so this view adopts the
			// helper's result.
			viewHelper.SetPreferredHeight(preferredHeight);
			Height = viewHelper.Rectangle.Height;
		}

		public IFormsElementContainer ElementContainer
		{
			get { return Element; }
		}

		public override void Paint(Graphics graphics)
		{
			base.Paint(graphics);
			viewHelper.Paint(graphics);
		}

		public override void PaintOverlay(Graphics graphics)
		{
			base.PaintOverlay(graphics);

			// Compact rendering draws no frame or dividers.
			if (RenderCompact)
			{
				return;
			}

			graphics.DrawRectangle(FormsDraw.LinePen, layoutViewHelper.Rectangle);

			// The inner edge of each side column, which is the right edge of the left column and
			// the left edge of the right column.
			graphics.DrawLine(FormsDraw.LinePen, leftColumn.ViewHelper.Rectangle.GetTopRight(), leftColumn.ViewHelper.Rectangle.GetBottomRight());
			graphics.DrawLine(FormsDraw.LinePen, rightColumn.ViewHelper.Rectangle.GetTopLeft(), rightColumn.ViewHelper.Rectangle.GetBottomLeft());

			// The bottom edge of the top row and the top edge of the bottom row.
			graphics.DrawLine(FormsDraw.LinePen, topRow.ViewHelper.Rectangle.GetBottomLeft(), topRow.ViewHelper.Rectangle.GetBottomRight());
			graphics.DrawLine(FormsDraw.LinePen, bottomRow.ViewHelper.Rectangle.GetTopLeft(), bottomRow.ViewHelper.Rectangle.GetTopRight());
		}

		public ActionButtonsConfig GetActionButtonsConfig()
		{
			return new ActionButtonsConfig { Buttons = GetOperationButtons().ToList() };
		}

		/// <summary>
		/// Always yields five buttons in a fixed order: four edge-region toggles and the
		/// layout-mode switch at the top right.
		/// </summary>
		IEnumerable<ActionButton> GetOperationButtons()
		{
			yield return GetAddRemoveRegionButton(RegionPosition.Top, ContentAlignment.TopCenter, addHeaderIcon, removeHeaderIcon);
			yield return GetAddRemoveRegionButton(RegionPosition.Bottom, ContentAlignment.BottomCenter, addFooterIcon, removeFooterIcon);
			yield return GetAddRemoveRegionButton(RegionPosition.Left, ContentAlignment.MiddleLeft, addLeftSidebarIcon, removeLeftSidebarIcon);
			yield return GetAddRemoveRegionButton(RegionPosition.Right, ContentAlignment.MiddleRight, addRightSidebarIcon, removeRightSidebarIcon);
			yield return new ActionButton(ContentAlignment.TopRight,
										  switchLayouyModeIcon,
										  "Switch layout mode",
										  () => UndoManager.Do(Element, "switch layout mode", () => Element.SwitchLayoutMode()));
		}

		/// <summary>
		/// Offers Add when the region is disabled and Remove when it is enabled. The change runs
		/// inside UndoManager.Do, so it can be undone under a matching description built from the
		/// caption with a lowercased first letter.
		/// </summary>
		ActionButton GetAddRemoveRegionButton(RegionPosition position, ContentAlignment buttonAlignment, Image addIcon, Image removeIcon)
		{
			var regionName = EnumUtil.GetCaption(position).LowerCaseFirst();
			return !Element.GetEnabled(position)
						? new ActionButton(buttonAlignment, addIcon, string.Format("Add {0} region", regionName), () => UndoManager.Do(Element, string.Format("add {0} region", regionName), () => Element.SetEnabled(position, true)))
						: new ActionButton(buttonAlignment, removeIcon, string.Format("Remove {0} region", regionName), () => UndoManager.Do(Element, string.Format("remove {0} region", regionName), () => Element.SetEnabled(position, false)));
		}

		/// <summary>
		/// A 20-pixel strip with a light blue gradient, the widget type's 16×16 icon inset by 2,
		/// and the caption shifted 20 pixels past the icon.
		/// </summary>
		class HeaderView : EmptyViewHelper
		{
			readonly ScrollContainerView layoutContainerView;

			public HeaderView(ScrollContainerView containerView)
			{
				layoutContainerView = containerView;
			}

			static int HeaderHeight
			{
				get { return 20; }
			}

			public override Rectangle Rectangle
			{
				// The height is fixed at 20, while the location and width come from the base
				// helper.
				get { return new Rectangle(location.X, location.Y, width, HeaderHeight); }
			}

			public override void Paint(Graphics graphics)
			{
				var headerRectangle = new Rectangle(Rectangle.X, Rectangle.Y, Rectangle.Width, HeaderHeight);
				graphics.FillRectangleGradient(headerRectangle, ColorUtil.Lerp(Color.LightBlue, Color.White, 0.5f), Color.LightBlue, LinearGradientMode.Vertical);

				// Draw image
				graphics.DrawImage(PluginBase<WidgetTypeRegistry>.Instance.GetWidgetType(layoutContainerView.Element).Image, Rectangle.X + 2, Rectangle.Y + 2, 16, 16);

				var headerTextRectangle = new Rectangle(headerRectangle.X + 20, headerRectangle.Y, headerRectangle.Width - 20, headerRectangle.Height);
				graphics.DrawTextLeftMiddle("Layout Container", FormsDraw.ButtonFont, Brushes.DimGray, headerTextRectangle, 2);
				graphics.DrawRectangle(FormsDraw.LinePen, headerRectangle);
			}
		}

		/// <summary>
		/// A caption line under the grid that describes the container width between two arrows
		/// pointing outward to its edges.
		/// </summary>
		class WidthView : EmptyViewHelper
		{
			const int PADDING = 2;

			static readonly Font font = new Font("Verdana", 8);
			readonly ScrollContainer layoutContainer;

			int height;
			int textWidth;

			public WidthView(ScrollContainer layoutContainer)
			{
				this.layoutContainer = layoutContainer;
			}

			/// <summary>
			/// For example, Pixels mode with Width 960 and Center alignment gives "960 pixels,
			/// centered", and Auto gives "Full width". An unknown mode or alignment throws.
			/// </summary>
			string Text
			{
				get
				{
					switch (layoutContainer.WidthMode)
					{
						case SizeMode.Auto:
							return "Full width";
						case SizeMode.Pixels:
							return layoutContainer.Width + " pixels, " + GetAlignmentText();
						case SizeMode.Percentage:
							return layoutContainer.Width + "%, " + GetAlignmentText();
						default:
							throw new ArgumentOutOfRangeException();
					}
				}
			}

			string GetAlignmentText()
			{
				switch (layoutContainer.Alignment)
				{
					case AlignmentEnum.Left:
						return "left-aligned";
					case AlignmentEnum.Center:
						return "centered";
					case AlignmentEnum.Right:
						return "right-aligned";
					default:
						throw new ArgumentOutOfRangeException();
				}
			}

			public override void CalculateSize(Graphics graphics, int maxWidth)
			{
				base.CalculateSize(graphics, maxWidth);
				// Padding is added on both sides. For example, text measuring 80×13 gives a height
				// of 17 and a textWidth of 84.
				var textSize = graphics.MeasureString(Text, font).Ceiling();
				height = textSize.Height + 2 * PADDING;
				textWidth = textSize.Width + 2 * PADDING;
			}

			public override Rectangle Rectangle
			{
				get { return new Rectangle(location.X, location.Y, width, height); }
			}

			public override void Paint(Graphics graphics)
			{
				var pen = Pens.DarkGray;

				// The offset, a quarter of the height, sizes both the end ticks and the
				// arrowheads. textAreaWidth is half the width left beside the centered text, minus
				// 1. For example, a width of 300 with textWidth 84 gives 107 pixels per side.
				var offset = Rectangle.Height / 4;
				var textAreaWidth = (Rectangle.Width - textWidth) / 2 - 1;

				// draw left side
				var left = Rectangle.GetMiddleLeft();
				// The arrow tip sits 1 pixel inside the vertical tick at the edge.
				var arrowStart = left + new Size(1, 0);
				graphics.DrawLine(pen, left - new Size(0, offset), left + new Size(0, offset)); // vertical
				graphics.DrawLine(pen, arrowStart, arrowStart + new Size(offset, offset)); // bottom right
				graphics.DrawLine(pen, arrowStart, arrowStart + new Size(offset, -offset)); // top right
				graphics.DrawLine(pen, arrowStart, arrowStart + new Size(textAreaWidth, 0)); // horizontal

				// draw right side
				var right = Rectangle.GetMiddleRight();
				// This mirrors the left side, 1 pixel inside the right edge.
				var arrowEnd = right + new Size(-1, 0);
				graphics.DrawLine(pen, right - new Size(0, offset), right + new Size(0, offset)); // vertical
				graphics.DrawLine(pen, arrowEnd, arrowEnd - new Size(offset, offset)); // top left
				graphics.DrawLine(pen, arrowEnd, arrowEnd - new Size(offset, -offset)); // bottom left
				graphics.DrawLine(pen, arrowEnd, arrowEnd - new Size(textAreaWidth, 0)); // horizontal

				graphics.DrawTextCenterMiddle(Text, font, Brushes.DarkGray, Rectangle, PADDING);
			}
		}
	}
}
