using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutGrids;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers
{
	/// <summary>
	/// Lays out the columns of a layout grid row the way a flex row does (written from its caller, LayoutGridView, for
	/// the rows whose theme uses flex layouts): a column of weight n takes n twelfths of the width, the auto columns
	/// (weight -1) share what the others leave on their line, and a column that no longer fits on a line starts the
	/// next one. The columns of a line get the height of its tallest column; the lines (groups) stack downwards.
	/// </summary>
	internal class ColumnGroupViewHelper : IViewHelper
	{
		private const int LINE_WEIGHT = 12;

		private readonly IList<ViewHelperAndWeight> columns;

		private readonly List<List<int>> lines = new List<List<int>>();

		private readonly List<int> columnPixelWidths = new List<int>();

		/// <summary>
		/// The row view is laid out by the grid view itself (beside the columns, below the header strip); the columns
		/// are what this helper places.
		/// </summary>
		public ColumnGroupViewHelper(IEnumerable<ViewHelperAndWeight> columns, LayoutGridRowView rowView)
		{
			this.columns = columns.ToList();
			Validate.Argument(this.columns.Any(), "no columns!");
		}

		private static bool IsAuto(ViewHelperAndWeight column) => column.Length.Value == LayoutGridColumn.AUTO_WEIGHT;

		public void CalculateSize(Graphics graphics, int maxWidth)
		{
			// Recomputed on every pass, as ColumnViewHelper does, so nothing accumulates between layouts.
			lines.Clear();
			columnPixelWidths.Clear();
			columnPixelWidths.AddRange(columns.Select(_ => 0));

			var line = new List<int>();
			var lineWeight = 0;
			for (int i = 0; i < columns.Count; i++)
			{
				var weight = IsAuto(columns[i]) ? 0 : columns[i].Length.Value;
				if (line.Count > 0 && lineWeight + weight > LINE_WEIGHT)
				{
					lines.Add(line);
					line = new List<int>();
					lineWeight = 0;
				}
				line.Add(i);
				lineWeight += weight;
			}
			lines.Add(line);

			foreach (var indexes in lines)
			{
				var fixedIndexes = indexes.Where(i => !IsAuto(columns[i])).ToList();
				var autoIndexes = indexes.Where(i => IsAuto(columns[i])).ToList();
				foreach (var i in fixedIndexes)
				{
					columnPixelWidths[i] = (int)((long)maxWidth * columns[i].Length.Value / LINE_WEIGHT);
				}
				var remaining = System.Math.Max(0, maxWidth - fixedIndexes.Sum(i => columnPixelWidths[i]));
				// The auto columns share the rest evenly; the first ones take the pixels the division leaves.
				for (int a = 0; a < autoIndexes.Count; a++)
				{
					columnPixelWidths[autoIndexes[a]] = remaining / autoIndexes.Count + (a < remaining % autoIndexes.Count ? 1 : 0);
				}
				foreach (var i in indexes)
				{
					columns[i].ViewHelper.CalculateSize(graphics, columnPixelWidths[i]);
				}
				SetLineHeight(indexes, LineHeight(indexes));
			}
		}

		private int LineHeight(IEnumerable<int> indexes) => indexes.Max(i => columns[i].ViewHelper.Rectangle.Height);

		private void SetLineHeight(IEnumerable<int> indexes, int height)
		{
			foreach (var i in indexes)
			{
				columns[i].ViewHelper.SetPreferredHeight(height);
			}
		}

		public void SetPreferredHeight(int preferredHeight)
		{
			// The last line takes whatever height the lines above it leave.
			var above = lines.Take(lines.Count - 1).Sum(LineHeight);
			var last = lines.Last();
			SetLineHeight(last, System.Math.Max(LineHeight(last), preferredHeight - above));
		}

		public Rectangle Rectangle
		{
			get
			{
				// The origin is that of the first column, as in ColumnViewHelper.
				var first = columns[0].ViewHelper.Rectangle;
				var width = lines.Count == 0 ? 0 : lines.Max(indexes => indexes.Sum(i => columnPixelWidths[i]));
				var height = lines.Count == 0 ? first.Height : lines.Sum(LineHeight);
				return new Rectangle(first.Left, first.Top, width, height);
			}
		}

		public void SetLocation(Graphics graphics, Point location)
		{
			var y = location.Y;
			foreach (var indexes in lines)
			{
				var x = location.X;
				foreach (var i in indexes)
				{
					columns[i].ViewHelper.SetLocation(graphics, new Point(x, y));
					x += columnPixelWidths[i];
				}
				y += LineHeight(indexes);
			}
		}

		public IEnumerable<IView> GetChildren()
		{
			return columns.SelectMany(c => c.ViewHelper.GetChildren());
		}

		public IView RemoveChild(IMoveableView childView)
		{
			// Throws if no column holds the child, as ColumnViewHelper does.
			return columns.First(c => c.ViewHelper.GetChildren().Contains(childView)).ViewHelper.RemoveChild(childView);
		}

		public void Paint(Graphics graphics)
		{
			foreach (var column in columns)
			{
				column.ViewHelper.Paint(graphics);
			}
		}
	}
}
