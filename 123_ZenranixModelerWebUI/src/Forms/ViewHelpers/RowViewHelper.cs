/*
 * Stacks child view helpers vertically. Every row is sized to the full width, and
 * SetPreferredHeight hands any height left over, or missing, to the auto-fill rows in order.
 * SetLocation places rows top to bottom, each starting where the previous row's height ends.
 * Rectangle spans the widest row and the summed heights from the first row's corner.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers
{
	internal class RowViewHelper : IViewHelper
	{
		private readonly IList<ViewHelperAndWeight> rows;

		public RowViewHelper(params ViewHelperAndWeight[] rows)
		{
			Validate.Argument(rows.Length != 0, "no rows!");
			this.rows = rows;
		}

		public void CalculateSize(Graphics graphics, int maxWidth)
		{
			foreach (ViewHelperAndWeight row in rows)
			{
				row.ViewHelper.CalculateSize(graphics, maxWidth);
			}
		}

		public void SetPreferredHeight(int preferredHeight)
		{
			int num = rows.Sum((ViewHelperAndWeight row) => row.ViewHelper.Rectangle.Height);
			int num2 = preferredHeight - num;
			// A length value of -1 marks an auto-fill row (the length units have no auto-fill unit
			// of their own).
			foreach (ViewHelperAndWeight item in rows.Where((ViewHelperAndWeight r) => r.Length.Value == -1))
			{
				int height = item.ViewHelper.Rectangle.Height;
				// Take rows 20 and 30 high, where the 30 row is auto-fill, and a preferred height
				// of 100. The spare is 50, so this row is asked for 50 + 30 = 80.
				item.ViewHelper.SetPreferredHeight(num2 + height);
				// Only the growth the row actually took is subtracted. If it reached 80, the spare
				// drops to 0 and later auto-fill rows keep their own height.
				num2 -= item.ViewHelper.Rectangle.Height - height;
			}
		}

		public Rectangle Rectangle => new Rectangle(rows[0].ViewHelper.Rectangle.Location, new Size(rows.Max((ViewHelperAndWeight r) => r.ViewHelper.Rectangle.Width), rows.Sum((ViewHelperAndWeight r) => r.ViewHelper.Rectangle.Height)));

		public void SetLocation(Graphics graphics, Point location)
		{
			int num = location.Y;
			foreach (ViewHelperAndWeight row in rows)
			{
				row.ViewHelper.SetLocation(graphics, new Point(location.X, num));
				num += row.ViewHelper.Rectangle.Height;
			}
		}

		public IEnumerable<IView> GetChildren()
		{
			return rows.SelectMany((ViewHelperAndWeight r) => r.ViewHelper.GetChildren());
		}

		public IView RemoveChild(IMoveableView childView)
		{
			foreach (ViewHelperAndWeight row in rows)
			{
				if (row.ViewHelper.GetChildren().Contains(childView))
				{
					return row.ViewHelper.RemoveChild(childView);
				}
			}
			throw new System.InvalidOperationException();
		}

		public void Paint(Graphics graphics)
		{
			foreach (ViewHelperAndWeight row in rows)
			{
				row.ViewHelper.Paint(graphics);
			}
		}
	}
}
