using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.FormEditorControls;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers.CustomViewHelpers
{
	/// <summary>
	/// Lays out and paints the inner helper as it is, but hands out none of its child views, so
	/// nothing in it can be selected, dropped on or removed: a repeat of a drop zone the preview
	/// already shows once.
	/// </summary>
	public class NonInteractiveViewHelper : IDynamicViewHelper
	{
		private readonly IDynamicViewHelper inner;

		public NonInteractiveViewHelper(IDynamicViewHelper inner)
		{
			this.inner = inner;
		}

		public double Grow => inner.Grow;

		public int GetMinimumWidth(Graphics graphics) => inner.GetMinimumWidth(graphics);

		public int? GetPreferredWidth(Graphics graphics) => inner.GetPreferredWidth(graphics);

		public void CalculateSize(Graphics graphics, int maxWidth) => inner.CalculateSize(graphics, maxWidth);

		public void SetPreferredHeight(int preferredHeight) => inner.SetPreferredHeight(preferredHeight);

		public Rectangle Rectangle => inner.Rectangle;

		public void SetLocation(Graphics graphics, Point location) => inner.SetLocation(graphics, location);

		public IEnumerable<IView> GetChildren()
		{
			return Enumerable.Empty<IView>();
		}

		/// <summary>
		/// Has no children of its own to give up.
		/// </summary>
		public IView RemoveChild(IMoveableView childView)
		{
			throw new System.InvalidOperationException();
		}

		/// <summary>
		/// The child views are not handed to the container, which paints only the children it
		/// knows, so they are painted here.
		/// </summary>
		public void Paint(Graphics graphics)
		{
			inner.Paint(graphics);
			foreach (var child in inner.GetChildren())
				child.Paint(graphics);
		}
	}
}
