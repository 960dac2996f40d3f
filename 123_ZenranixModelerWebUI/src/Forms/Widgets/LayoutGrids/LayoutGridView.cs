/*
 * Shows and edits a layout grid in the form editor. Each grid row is paired with a helper that
 * lays out its column views, and these pairs are built once in the constructor. Layout runs in two
 * passes: size calculation measures every row, then location placement stacks the rows with a
 * HEADER_SIZE strip above each row and one down the left side. Deleting a row or column returns a
 * view for the neighbouring element. New rows come from a template dialog and are added inside an
 * undo step.
 */
using System;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.WebUI.WebPageEditors;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Undo;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutGrids
{
	class LayoutGridView : ConditionallyVisibleWidgetView<LayoutGrid>, IParameterizedView, IFormsContainerView
	{
		/// <summary>
		/// Thickness of the left strip and of the strip above each row, scaled for DPI.
		/// </summary>
		public static readonly int HEADER_SIZE = DpiUtil.DpiAware(12);

		private readonly List<RowWithColumns> rowsWithColumns;

		public LayoutGridView(IFormsContainerView container, LayoutGrid widget) :
			base(container, widget)
		{
			rowsWithColumns = Element.Rows.Select(CreateRowWithColumns).ToList();
		}

		private RowWithColumns CreateRowWithColumns(LayoutGridRow row)
		{
			var rowView = new LayoutGridRowView(this, row);

			// Each column's weight becomes a length in Weight units, paired with a helper wrapping
			// its column view.
			var columnViewHelperAndWeights = row.Columns
				.Select(c => new LayoutGridColumnView(this, c, RenderCompact))
				.Select(cv => new ViewHelperAndWeight(
					new QualifiedLength(cv.Element.Weight, UnitEnum.Weight),
					new ViewHelperFromDeterminesHeight(cv))); 			

			// Rows that can use flex layouts get a group helper, which also receives the row view.
			return
				!AtlasUtil.CanUseFlexLayouts(row) ?
					new RowWithColumns(rowView, new ColumnViewHelper(columnViewHelperAndWeights)) :
					new RowWithColumns(rowView, new ColumnGroupViewHelper(columnViewHelperAndWeights, rowView));
		}

		protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
		{
			int height = 0;

			foreach (var rowWithColumns in rowsWithColumns)
			{
				// Columns get the width minus the left strip, and the row view is the helper's
				// height minus the top strip; e.g. width 300 and HEADER_SIZE 12 give columns 288,
				// and a 60 high helper leaves a 48 high row view.
				rowWithColumns.ColumnViewHelper.CalculateSize(graphics, maxWidth - HEADER_SIZE);
				var rowHeight = rowWithColumns.ColumnViewHelper.Rectangle.Height;
				height += rowHeight;
				rowWithColumns.RowView.Width = maxWidth;
				rowWithColumns.RowView.Height = rowHeight - HEADER_SIZE;
			}
			return new Size(maxWidth, height);
		}

		protected override void SetContentLocation(Graphics graphics, Point location)
		{
			base.SetContentLocation(graphics, location);

			var y = location.Y;
			foreach (var rowWithColumns in rowsWithColumns)
			{
				// The row view sits one strip below y, while the columns start at y shifted right.
				// Advancing by row height plus strip equals the helper's full height.
				rowWithColumns.RowView.SetLocation(graphics, new Point(location.X, y + HEADER_SIZE));
				rowWithColumns.ColumnViewHelper.SetLocation(graphics, new Point(location.X + HEADER_SIZE, y));
				y += rowWithColumns.RowView.Height + HEADER_SIZE;
			}
		}

		public override void SetPreferredHeight(int preferredHeight)
		{
			base.SetPreferredHeight(preferredHeight);
			// Each row is offered its height plus the slack still left, and the slack shrinks by
			// what it grows; e.g. preferred 200 with rows 60 and 80 offers the first row 120, and
			// if it takes it, the second is offered just its own 80.
			var height = rowsWithColumns.Sum(rowWithColumns => rowWithColumns.ColumnViewHelper.Rectangle.Height);
			foreach (var rowWithColumns in rowsWithColumns)
			{
				var rowHeight = rowWithColumns.ColumnViewHelper.Rectangle.Height;
				rowWithColumns.ColumnViewHelper.SetPreferredHeight(rowHeight + preferredHeight - height);
				rowWithColumns.RowView.Height = rowWithColumns.ColumnViewHelper.Rectangle.Height - HEADER_SIZE;
				height += rowWithColumns.ColumnViewHelper.Rectangle.Height - rowHeight;
			}
			Height = height;
		}

		public IEnumerable<IView> GetChildren(bool onlyVisible)
		{
			// Column views come first, then row views.
			return rowsWithColumns.SelectMany(r => r.ColumnViewHelper.GetChildren()).Concat(rowsWithColumns.Select(r => (IView)r.RowView));
		}

		public IView DeleteChild(IMoveableView childView)
		{
			// Rows and columns yield a view of their neighbour, the grid itself when the last one
			// is removed, and null for any other child.
			var rowView = childView as LayoutGridRowView;
			if (rowView != null)
			{
				var newRow = DeleteRow(rowView.Element);
				return newRow == null ? this : new LayoutGridRowView(this, newRow);
			}
			var columnView = childView as LayoutGridColumnView;
			if (columnView != null)
			{
				var newColumn = DeleteColumn(columnView.Element);
				return newColumn == null ? this : new LayoutGridColumnView(this, newColumn, false);
			}
			return null;
		}

		private LayoutGridRow DeleteRow(LayoutGridRow row)
		{
			// The index is read before removal and clamped to the new last entry; e.g. deleting
			// index 2 of 3 rows gives min(2, 1) = 1.
			var index = Element.Rows.IndexOf(row);
			var rowCount = Element.Rows.Count;
			Element.RemoveChild(row);
			if (rowCount == 1)
			{
				return null;
			}
			var newIndex = Math.Min(index, Element.Rows.Count - 1);
			return Element.Rows[newIndex];
		}

		private LayoutGridColumn DeleteColumn(LayoutGridColumn column)
		{
			var row = column.Container;
			var index = row.Columns.IndexOf(column);
			var columnCount = row.Columns.Count;
			row.RemoveChild(column);
			if (columnCount == 1)
			{
				return null;
			}
			var newIndex = Math.Min(index, row.Columns.Count - 1);
			return row.Columns[newIndex];
		}

		public override void Paint(Graphics graphics)
		{
			base.Paint(graphics);

			// The left strip spans the full inner height.
			var headerRect = new Rectangle(InnerRectangle.Location, new Size(HEADER_SIZE, InnerRectangle.Height));
			graphics.FillRectangle(PageEditorColors.LayoutGridHeaderBrush, headerRect);

			foreach (var rwc in rowsWithColumns)
			{
				var bounds = rwc.RowView.Rectangle;
				// Fills the strip above the row, which is why rows were placed one HEADER_SIZE
				// lower.
				var r = new Rectangle(bounds.Left, bounds.Top - HEADER_SIZE, bounds.Width, HEADER_SIZE);
				graphics.FillRectangle(PageEditorColors.LayoutGridHeaderBrush, r);
				// The icon is inset by 10% of the strip and drawn at 80% of its size.
				graphics.DrawImage(
					Zenranix.Modeler.Theming.Icons.LayoutGridTopLeftCorner.Transparent(0.1f), r.X + HEADER_SIZE * .1f, r.Y + HEADER_SIZE * .1f, HEADER_SIZE * .8f, HEADER_SIZE * .8f);
				graphics.DrawLine(FormsDraw.LinePen, bounds.GetBottomLeft(), bounds.GetBottomRight());
				// Draws a divider at each column's right edge.
				rwc.ColumnViewHelper.GetChildren().ForEach(columnView =>
					graphics.DrawLine(FormsDraw.LinePen, columnView.Rectangle.GetTopRight(), columnView.Rectangle.GetBottomRight())
				);
			}
			graphics.DrawRectangle(FormsDraw.LinePen, InnerRectangle);
		}

		public bool Parameterize()
		{
			// Starts from no rows and reports whether the dialog was confirmed.
			Element.Rows.Clear();
			return InsertRowFromTemplate(0);
		}

		public bool InsertRowFromTemplate(int index, [CanBeNull] LayoutGridRow currentRow = null)
		{
			var mousePos = Control.MousePosition;
			var hasCurrentRow = currentRow != null;
			using (var selector = new LayoutGridRowTemplateSelector(new Point(mousePos.X - 15, mousePos.Y - 25), hasCurrentRow))
			{
				if (selector.ShowDialog() != DialogResult.OK)
				{
					return false;
				}
				// The new row clears the columns it starts with, then gets either copies of the
				// current row's columns or the chosen weights.
				UndoManager.Do(Element, "insert row", () =>
				{
					var row = new LayoutGridRow(null, true);
					Element.InsertOrMoveRow(index, row);
					row.Columns.Clear();
					if (selector.ShouldDuplicate && hasCurrentRow)
					{
						currentRow.Columns.ForEach(column =>
						{
							// Passes true as the third argument when the weight is -1, and copies
							// the tablet and phone weights.
							var newColumn = new LayoutGridColumn(row, column.Weight, column.Weight == -1);
							newColumn.SetWeight(DeviceType.Tablet, column.TabletWeight);
							newColumn.SetWeight(DeviceType.Phone, column.PhoneWeight);
							row.Columns.Add(newColumn);
						});
						return;
					}
					// True when all chosen weights are equal; e.g. 6,6 leaves nothing after
					// skipping one distinct value, while 4,8 does not.
					var useAutoColumns = !selector.ColumnWeights.Distinct().Skip(1).Any();
					selector.ColumnWeights.ForEach(w => row.Columns.Add(new LayoutGridColumn(row, w, useAutoColumns)));
				});
				return true;
			}
		}

		/// <summary>
		/// Pairs a row view with the helper laying out that row's columns.
		/// </summary>
		private class RowWithColumns
		{
			public RowWithColumns(LayoutGridRowView rowView, IViewHelper columnViewHelper)
			{
				RowView = rowView;
				ColumnViewHelper = columnViewHelper;
			}

			public LayoutGridRowView RowView { get; }

			public IViewHelper ColumnViewHelper { get; }
		}
	}
}
