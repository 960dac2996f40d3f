using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.DropZones;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.VerticalFlows
{
	/// <summary>
	/// Lays widgets out as blocks, each block wrapping its inline views into rows, with one drop
	/// zone before, between and after every widget view.
	/// </summary>
	public class VerticalFlowViewHelper: EmptyViewHelper
	{
		private readonly IFormsContainerView containerView;
		private readonly Action<int, Widget> insertWidget;
		private readonly Action<Widget> removeWidget;
		private readonly List<IFormsDropZone> dropZones;
		private readonly List<IWidgetView> widgetViews;
		private readonly IWidgetView[][] blocks;
		private IWidgetView[][] rows;

		private const int DROP_ZONE_HEIGHT = 16;
		private const int DROP_ZONE_WIDTH = 8;
		private const int INCOGNITO_PADDING = 8;

		public VerticalFlowViewHelper(IFormsContainerView containerView, IEnumerable<Widget> widgets, ref int index, Action<int, Widget> insertWidget, Action<Widget> removeWidget, bool renderCompact)
		{
			this.containerView = containerView;
			this.insertWidget = insertWidget;
			this.removeWidget = removeWidget;
			widgetViews =
				widgets.Select(w => PlatformWidgetRegistry.CreateView(w, containerView))
					.ToList();

			blocks = DetermineBlocks(widgetViews).ToArray();

			dropZones = new List<IFormsDropZone>();
			// One more drop zone than widgets: index 0 sits above the first widget and index Count
			// below the last, so 3 widgets give 4 zones.
			for(var i = 0; i < widgetViews.Count + 1; i++)
			{
				// In compact mode the outer zones get size 0 and the inner ones 8, which leaves a
				// gap only between neighbouring widgets.
				var dropZoneWidth = (i == 0 || i == widgetViews.Count) ? 0 : DROP_ZONE_WIDTH;
				// The shared index keeps counting across flows, so each drop zone compares unequal
				// to zones in any other flow using the same counter.
				dropZones.Add(CreateDropZone(i, index++, renderCompact ? dropZoneWidth : DROP_ZONE_HEIGHT));
			}
		}

		private IFormsDropZone CreateDropZone(int indexForInserting, int indexForDropZoneEquality, int dropZoneHeight)
		{
			return new WidgetDropZone(containerView, indexForDropZoneEquality,
				view => InsertWidget(indexForInserting, view),
				dropZoneHeight);
		}

		private void InsertWidget(int indexForInserting, IWidgetView widgetView)
		{
			// If the view already exists as a child in this flow, widget should be moved downwards, but the widget itself will have moved one position upward when removing it
			// Therefore the index must be decreased by one
			var currentIndex = widgetViews.IndexOf(widgetView);
			// Removing the widget first shifts later positions up by one, so moving it from 1 to 4
			// has to insert at 3.
			if (currentIndex != -1 && indexForInserting > currentIndex)
				indexForInserting--;

			insertWidget(indexForInserting, widgetView.Widget);
		}

		public override IView RemoveChild(IMoveableView childView)
		{
			var widgetView = (IWidgetView)childView;
			removeWidget(widgetView.Widget);
			// Selection is computed from the old widget list, which still contains the removed
			// view.
			return dropZones[0].GetSelectionAfterRemove(widgetViews, widgetView);
		}

		public override void CalculateSize(Graphics graphics, int maxWidth)
		{
			width = maxWidth;
			foreach (var formsView in widgetViews)
			{
				formsView.CalculateSize(graphics, maxWidth);
			}
			// Rows depend on the widths just calculated, so they must be rebuilt after every child
			// is sized.
			rows = DetermineRows(blocks, maxWidth).ToArray();
			height = 0;
			int i = 0;
			// The height counts the top drop zone, then each row's tallest view and the drop zone
			// below it; zones between inline views add width, not height.
			height += dropZones[i].Height;
			dropZones[i++].Width = maxWidth;
			foreach (var row in rows)
			{
				var rowHeight = row.Select(w => w.Height).Max();
				height += rowHeight;
				for (var j = 0; j < row.Length - 1; j++)
				{
					// The zones between inline views stretch to the row height so a drop anywhere
					// beside a widget lands between the two.
					dropZones[i++].SetSize(8, rowHeight);
				}
				height += dropZones[i].Height;
				dropZones[i++].Width = maxWidth;
			}
		}

		/// <summary>
		/// Returns an enumerable containing the rows of a flow
		/// When a row pops out the next row starts, so each row will create a short-lived enumerable
		/// Each call to MoveNext of the primary enumerable can recalculate the sizes of all widgetviews, so postpone calling MoveNext as much as possible
		/// </summary>
		/// <param name="blocks"></param>
		/// <param name="maxWidth"></param>
		/// <returns></returns>
		private static IEnumerable<IWidgetView[]> DetermineRows(IWidgetView[][] blocks, int maxWidth)
		{
			// Blocks can never be empty, so no need to check if inlineElements contains any elements when yielding
			foreach (var block in blocks)
			{
				var inlineElements = new List<IWidgetView>();
				var rowWidth = 0;
				foreach (var widgetView in block)
				{
					// The first view always goes into the row, even if it is wider than maxWidth,
					// so a row is never empty.
					if (inlineElements.Any() && rowWidth + INCOGNITO_PADDING + widgetView.Width > maxWidth)
					{
						yield return inlineElements.ToArray();
						inlineElements = new List<IWidgetView>();
						rowWidth = 0;
					}
					// With maxWidth 100 and views 40 and 50, the row width is 40 + 8 + 50 = 98, so
					// both fit; a third view of 10 wraps.
					rowWidth += (inlineElements.Any() ? INCOGNITO_PADDING : 0) + widgetView.Width;
					inlineElements.Add(widgetView);
				}
				if (inlineElements.Any()) // Yield remaining elements
				{
					yield return inlineElements.ToArray();
				}
			}
		}

		/// <summary>
		/// Returns an enumerable containing the arrays of block-level views with arrays containing inline (also often called 'incognito') views
		/// For example, a flow with widgetViews containing two inline views, the third a block-level view, the fourth and fifth inline views and the last view a block-view,
		/// will result in an enumerable containing:
		/// <list type="number">
		/// <item>An array with two views</item>
		/// <item>An array with one view</item>
		/// <item>An array with two views</item>
		/// <item>An array with one view</item>
		/// </list>
		/// which mimicks the format of a CommonMark document, containing blocks with inline elements. Interesting image: http://dev.commonmark.org/img/blog/ast.svg
		/// </summary>
		/// <param name="widgetViews"></param>
		/// <returns></returns>
		private static IEnumerable<IWidgetView[]> DetermineBlocks(IEnumerable<IWidgetView> widgetViews)
		{
			var inlineElements = new List<IWidgetView>();
			foreach (var widgetView in widgetViews)
			{
				if (widgetView.IsBlockLevelElement)
				{
					// Return inline elements before returning the block-level element
					if (inlineElements.Any())
					{
						yield return inlineElements.ToArray();
						inlineElements = new List<IWidgetView>();
					}
					yield return new[] { widgetView };
				}
				else
				{
					inlineElements.Add(widgetView);
				}
			}
			if (inlineElements.Any()) // Return remaining elements
			{
				yield return inlineElements.ToArray();
			}
		}

		/// <summary>
		/// Expands one of the block-level widgets in height to make up the remaining space
		/// Only works when there is one row in a block, as otherwise it's ambiguous if this method should grow the inline or the block-level element
		/// </summary>
		/// <param name="preferredHeight"></param>
		public override void SetPreferredHeight(int preferredHeight)
		{
			// Only the space beyond the current height is handed out; each block-level view may
			// take less than offered, and the rest goes to the next one.
			var space = preferredHeight - Rectangle.Height;
			var deltaHeight = 0;
			// Only the first view of each row is checked, so a block-level view always forms a row
			// by itself.
			foreach (var widget in rows.Select(r => r.First()))
			{
				if(!widget.IsBlockLevelElement)
					continue;

				var oldHeight = widget.Height;
				widget.SetPreferredHeight(space - deltaHeight + oldHeight);
				deltaHeight += widget.Height - oldHeight;
			}
			// Whatever space the block-level views did not take goes to the bottom drop zone.
			if (deltaHeight < space) // No margin collapse here, so if a margin collapse should have caused a dropzone to become 0 in height, preferred height will be set at that one
			{
				var dropZone = dropZones.Last();
				var oldHeight = dropZone.Height;
				dropZone.SetPreferredHeight(space - deltaHeight + dropZone.Height);
				deltaHeight += dropZone.Height - oldHeight;
			}
			height += deltaHeight;
		}

		public override void SetLocation(Graphics graphics, Point newLocation)
		{
			base.SetLocation(graphics, newLocation);
			var y = newLocation.Y;
			var i = 0;
			// Placement walks the drop zones in the same order that CalculateSize sizes them, so
			// the two methods must stay in step.
			dropZones[i].SetLocation(graphics, new Point(Rectangle.X, y));
			y += dropZones[i++].Height;
			foreach (var row in rows)
			{
				var x = Rectangle.X;
				for (var j = 0; j < row.Length; j++)
				{
					var widgetView = row[j];
					widgetView.SetLocation(graphics, new Point(x, y));
					x += widgetView.Width;
					if (j < row.Length - 1)
					{
						dropZones[i++].SetLocation(graphics, new Point(x, y));
						// This padding is the same gap DetermineRows adds between inline views
						// when it works out row widths.
						x += INCOGNITO_PADDING;
					}
				}
				var rowHeight = row.Select(widgetView => widgetView.Height).Max();
				y += rowHeight;
				dropZones[i].SetLocation(graphics, new Point(Rectangle.X, y));
				y += dropZones[i++].Height;
			}
		}

		public override IEnumerable<IView> GetChildren()
		{
			return GetChildrenViews();
		}

		private IEnumerable<IFormsView> GetChildrenViews()
		{
			// Drop zones and widgets alternate in document order, starting and ending with a drop
			// zone.
			return EnumerableUtil.Intertwine<IFormsView>(dropZones, widgetViews);
		}
	}
}
