using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers
{
	/// <summary>
	/// Lays out one view as the helper's only child: a view that works out its own size takes the
	/// size it asks for within the offered width, any other view takes the offered width.
	/// Subclasses that size the view another way override CalculateSize.
	/// </summary>
	public abstract class ViewHelperFromView<TView> : IViewHelper
		where TView : class, IFormsView
	{
		protected ViewHelperFromView(TView view)
		{
			View = view;
		}

		protected TView View { get; }

		public virtual void CalculateSize(Graphics graphics, int maxWidth)
		{
			var determinesHeight = View as IDeterminesHeight;
			if (determinesHeight != null)
			{
				Size size = determinesHeight.CalculateSizeInner(graphics, maxWidth);
				View.Width = size.Width;
				View.Height = size.Height;
			}
			else
			{
				View.Width = maxWidth;
			}
		}

		/// <summary>
		/// Only views that can grow vertically take the extra height.
		/// </summary>
		public virtual void SetPreferredHeight(int preferredHeight)
		{
			var canGrow = View as ICanGrowVertically;
			if (canGrow != null)
			{
				canGrow.SetPreferredHeight(preferredHeight);
			}
		}

		public Rectangle Rectangle => View.Rectangle;

		public void SetLocation(Graphics graphics, Point location)
		{
			View.SetLocation(graphics, location);
		}

		public IEnumerable<IView> GetChildren()
		{
			return new IView[] { View };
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
