/*
 * Lays child view helpers out side by side. CalculateSize splits the offered width among the
 * columns by their lengths and sizes each child to its share. It then asks every child to take the
 * tallest column's height. SetLocation places children left to right using the same widths, and
 * Rectangle spans the summed widths from the first column's corner.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers
{
	internal class ColumnViewHelper : IViewHelper
	{
		private readonly IList<ViewHelperAndWeight> columns;

		/// <summary>
		/// Filled by CalculateSize with one width per column, in column order; it is empty until
		/// then, so SetLocation and Rectangle rely on CalculateSize running first.
		/// </summary>
		private readonly IList<int> columnPixelWidths;

		public ColumnViewHelper(IEnumerable<ViewHelperAndWeight> columns)
		{
			this.columns = columns.ToList();
			Validate.Argument(this.columns.Any(), "no columns!");
			this.columnPixelWidths = new List<int>();
		}

		public ColumnViewHelper(params ViewHelperAndWeight[] columns)
			: this(columns.ToList())
		{
		}

		public void CalculateSize(Graphics graphics, int maxWidth)
		{
			columnPixelWidths.Clear();
			columnPixelWidths.AddRange(ColumnContainerUtil.ComputeColumnPixelWidths(columns.Select((ViewHelperAndWeight c) => c.Length), maxWidth));
			for (int i = 0; i < columns.Count; i++)
			{
				columns[i].ViewHelper.CalculateSize(graphics, columnPixelWidths[i]);
			}
			// Rectangle.Height is the tallest column's height here, so shorter columns are asked
			// to stretch to match it.
			SetPreferredHeight(Rectangle.Height);
		}

		public void SetPreferredHeight(int preferredHeight)
		{
			foreach (ViewHelperAndWeight column in columns)
			{
				column.ViewHelper.SetPreferredHeight(preferredHeight);
			}
		}

		public Rectangle Rectangle
		{
			get
			{
				Rectangle rectangle = columns[0].ViewHelper.Rectangle;
				return new Rectangle(rectangle.Left, rectangle.Top, columnPixelWidths.Sum(), columns.Max((ViewHelperAndWeight c) => c.ViewHelper.Rectangle.Height));
			}
		}

		public void SetLocation(Graphics graphics, Point location)
		{
			int num = location.X;
			for (int i = 0; i < columns.Count; i++)
			{
				columns[i].ViewHelper.SetLocation(graphics, new Point(num, location.Y));
				num += columnPixelWidths[i];
			}
		}

		public IEnumerable<IView> GetChildren()
		{
			return columns.SelectMany((ViewHelperAndWeight c) => c.ViewHelper.GetChildren());
		}

		public virtual IView RemoveChild(IMoveableView childView)
		{
			// First throws InvalidOperationException when no column lists the child.
			return columns.First((ViewHelperAndWeight c) => c.ViewHelper.GetChildren().Contains(childView)).ViewHelper.RemoveChild(childView);
		}

		public void Paint(Graphics graphics)
		{
			foreach (ViewHelperAndWeight column in columns)
			{
				column.ViewHelper.Paint(graphics);
			}
		}
	}
}
