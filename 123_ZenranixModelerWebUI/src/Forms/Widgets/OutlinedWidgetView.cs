namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
	using System.Drawing;
	using Zenranix.Modeler.WebUI.Forms.Common;
	using Zenranix.Modeler.WebUI.Forms.Elements;

	/// <summary>
	/// A widget view drawn as an outline around its content: the content is laid out inside
	/// InnerRectangle, which is the view's rectangle less a padding on every side.
	/// </summary>
	public abstract class OutlinedWidgetView<TWidget> : WidgetView<TWidget>
		where TWidget : Widget
	{
		private const int PADDING = 2;

		protected OutlinedWidgetView(IFormsContainerView container, TWidget widget)
			: base(container, widget)
		{
		}

		protected Rectangle InnerRectangle
		{
			get
			{
				var result = Rectangle;
				result.Inflate(-PADDING, -PADDING);
				return result;
			}
		}

		protected abstract Size CalculateContentSize(Graphics graphics, int maxWidth);

		protected virtual void SetContentLocation(Graphics graphics, Point location)
		{
		}

		public override Size CalculateSizeInner(Graphics graphics, int maxWidth)
		{
			var contentSize = CalculateContentSize(graphics, maxWidth - 2 * PADDING);
			return new Size(contentSize.Width + 2 * PADDING, contentSize.Height + 2 * PADDING);
		}

		public override void SetLocation(Graphics graphics, Point location)
		{
			base.SetLocation(graphics, location);
			SetContentLocation(graphics, new Point(location.X + PADDING, location.Y + PADDING));
		}

		public override void Paint(Graphics graphics)
		{
			base.Paint(graphics);
			PaintOutline(graphics);
		}

		protected virtual void PaintOutline(Graphics graphics)
		{
			graphics.DrawRectangle(FormsDraw.LinePen, Rectangle);
		}
	}
}
