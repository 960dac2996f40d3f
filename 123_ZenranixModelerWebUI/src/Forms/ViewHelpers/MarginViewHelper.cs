/*
 * Wraps one view helper and surrounds it with fixed top, left, bottom and right margins. Sizing
 * calls are passed on with the margins subtracted, and placement is shifted inward by the left and
 * top margins. Rectangle adds the margins back, so callers see the padded box. Children, removal
 * and painting go straight to the wrapped helper.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.FormEditorControls;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers
{
	public class MarginViewHelper : IViewHelper
	{
		private readonly IViewHelper viewHelper;

		private readonly int topMargin;

		private readonly int leftMargin;

		private readonly int bottomMargin;

		private readonly int rightMargin;

		public MarginViewHelper(IViewHelper viewHelper, int margin)
			: this(viewHelper, margin, margin, margin, margin)
		{
		}

		public MarginViewHelper(IViewHelper viewHelper, int topMargin, int leftMargin, int bottomMargin, int rightMargin)
		{
			this.viewHelper = viewHelper;
			this.topMargin = topMargin;
			this.leftMargin = leftMargin;
			this.bottomMargin = bottomMargin;
			this.rightMargin = rightMargin;
		}

		public void CalculateSize(Graphics graphics, int maxWidth)
		{
			// With a margin of 5 on each side and a maxWidth of 100, the inner helper gets 90;
			// Rectangle then reports 90 + 10 = 100.
			viewHelper.CalculateSize(graphics, maxWidth - leftMargin - rightMargin);
		}

		public void SetPreferredHeight(int preferredHeight)
		{
			viewHelper.SetPreferredHeight(preferredHeight - topMargin - bottomMargin);
		}

		public Rectangle Rectangle
		{
			get
			{
				Rectangle rectangle = viewHelper.Rectangle;
				return new Rectangle(rectangle.Left - leftMargin, rectangle.Top - topMargin, rectangle.Width + leftMargin + rightMargin, rectangle.Height + topMargin + bottomMargin);
			}
		}

		public void SetLocation(Graphics graphics, Point location)
		{
			// Placed at (0, 0) with a margin of 5, the inner helper sits at (5, 5), which
			// Rectangle shifts back to (0, 0).
			viewHelper.SetLocation(graphics, new Point(location.X + leftMargin, location.Y + topMargin));
		}

		public IEnumerable<IView> GetChildren()
		{
			return viewHelper.GetChildren();
		}

		public IView RemoveChild(IMoveableView childView)
		{
			return viewHelper.RemoveChild(childView);
		}

		public void Paint(Graphics graphics)
		{
			viewHelper.Paint(graphics);
		}
	}
}
