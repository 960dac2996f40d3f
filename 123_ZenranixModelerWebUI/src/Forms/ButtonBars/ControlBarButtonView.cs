using System.Drawing;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.ButtonBars
{
	/// <summary>
	/// Canvas view of a button in a control bar: a box with the button's caption, sized to the
	/// caption's text.
	/// </summary>
	internal abstract class ControlBarButtonView<TButton> : MoveableView<TButton>, IControlBarItemView
		where TButton : ControlBarButton
	{
		private const int TEXT_MARGIN = 4;

		protected ControlBarButtonView(IControlBarView container, TButton element)
			: base(container, element)
		{
		}

		IControlBarView IControlBarItemView.ContainerView => (IControlBarView)Container;

		public ControlBarItem ControlBarItem => Element;

		/// <summary>
		/// Text shown after the caption in the designer only, so special buttons can be told apart.
		/// </summary>
		protected virtual string CaptionSuffix => "";

		/// <summary>
		/// The caption in the designer's language, followed by the suffix.
		/// </summary>
		protected string DisplayCaption => (Element.Caption == null ? "" : Element.Caption.ToString()) + CaptionSuffix;

		public void CalculateSize(Graphics graphics, int containerWidth)
		{
			var textSize = graphics.MeasureString(DisplayCaption, FormsDraw.ButtonFont);
			Width = System.Math.Min(containerWidth, (int)textSize.Width + 2 * TEXT_MARGIN);
			Height = (int)textSize.Height + 2 * TEXT_MARGIN;
		}

		public Rectangle ButtonTextRectangle
		{
			get
			{
				var rectangle = Rectangle;
				rectangle.Inflate(-TEXT_MARGIN, -TEXT_MARGIN);
				return rectangle;
			}
		}

		public override IMoveableView GetCopy()
		{
			return ((IControlBarView)Container).CreateItemView(Element);
		}

		public override void Paint(Graphics graphics)
		{
			graphics.DrawRectangle(FormsDraw.LinePen, Rectangle);
			graphics.DrawString(DisplayCaption, FormsDraw.ButtonFont, Brushes.Black, ButtonTextRectangle);
		}
	}
}
