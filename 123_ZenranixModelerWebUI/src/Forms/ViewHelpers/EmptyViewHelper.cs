/*
 * Placeholder helper with no children and no drawing: it takes the whole offered width, has zero
 * height, ignores preferred heights and only records where it was placed.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.FormEditorControls;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers
{
	public class EmptyViewHelper : IViewHelper
	{
		protected Point location;

		protected int width;

		protected int height;

		public virtual void CalculateSize(Graphics graphics, int maxWidth)
		{
			width = maxWidth;
			height = 0;
		}

		public virtual void SetPreferredHeight(int preferredHeight)
		{
		}

		public virtual Rectangle Rectangle => new Rectangle(location.X, location.Y, width, height);

		public virtual void SetLocation(Graphics graphics, Point location)
		{
			this.location = location;
		}

		public virtual IEnumerable<IView> GetChildren()
		{
			return Enumerable.Empty<IView>();
		}

		public virtual IView RemoveChild(IMoveableView childView)
		{
			// There are no children to remove, so every call is rejected.
			throw new System.InvalidOperationException();
		}

		public virtual void Paint(Graphics graphics)
		{
		}
	}
}
