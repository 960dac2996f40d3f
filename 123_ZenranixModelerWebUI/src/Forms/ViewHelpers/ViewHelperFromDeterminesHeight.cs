using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers
{
	/// <summary>
	/// Lays out one view that works out its own size: the view takes the size it asks for within
	/// the offered width, grows to a preferred height when it can, and is the helper's only child.
	/// </summary>
	public class ViewHelperFromDeterminesHeight : IViewHelper
	{
		private readonly IDeterminesHeight view;

		public ViewHelperFromDeterminesHeight(IDeterminesHeight view)
		{
			this.view = view;
		}

		public void CalculateSize(Graphics graphics, int maxWidth)
		{
			Size size = view.CalculateSizeInner(graphics, maxWidth);
			view.Width = size.Width;
			view.Height = size.Height;
		}

		/// <summary>
		/// Only views that can grow vertically take the extra height.
		/// </summary>
		public void SetPreferredHeight(int preferredHeight)
		{
			var canGrow = view as ICanGrowVertically;
			if (canGrow != null)
			{
				canGrow.SetPreferredHeight(preferredHeight);
			}
		}

		public Rectangle Rectangle => view.Rectangle;

		public void SetLocation(Graphics graphics, Point location)
		{
			view.SetLocation(graphics, location);
		}

		public IEnumerable<IView> GetChildren()
		{
			return new IView[] { view };
		}

		/// <summary>
		/// The single child cannot be taken out of this helper; its container removes it.
		/// </summary>
		public IView RemoveChild(IMoveableView childView)
		{
			throw new System.InvalidOperationException();
		}

		/// <summary>
		/// The view is a child of the container view, which paints its children itself.
		/// </summary>
		public void Paint(Graphics graphics)
		{
		}
	}
}
