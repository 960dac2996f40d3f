using System.Drawing;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Texts
{
	/// <summary>
	/// View of a text: its template with the parameters shown by name, in a larger bold font for
	/// headings, in the width the text needs.
	/// </summary>
	public class DynamicTextView : ConditionallyVisibleWidgetView<DynamicText>
	{
		/// <summary>
		/// Inset in pixels on each side between the widget bounds and the text.
		/// </summary>
		private const int PADDING = 2;

		private static readonly Font LARGE_HEADING_FONT = new Font(SystemFonts.DefaultFont.FontFamily, SystemFonts.DefaultFont.Size * 1.5f, FontStyle.Bold);
		private static readonly Font SMALL_HEADING_FONT = new Font(SystemFonts.DefaultFont, FontStyle.Bold);

		public DynamicTextView(IFormsContainerView container, DynamicText widget)
			: base(container, widget)
		{
		}

		private string Text
		{
			get
			{
				var text = ClientTemplatePreviewHelper.FormatClientTemplateForPreview(Element.Content);
				// An empty text shows a placeholder so the widget stays visible in the editor.
				return string.IsNullOrEmpty(text) ? "(Empty text)" : text;
			}
		}

		private Font TextFont
		{
			get
			{
				switch (Element.RenderMode)
				{
					case TextRenderMode.H1:
					case TextRenderMode.H2:
					case TextRenderMode.H3:
						return LARGE_HEADING_FONT;
					case TextRenderMode.H4:
					case TextRenderMode.H5:
					case TextRenderMode.H6:
						return SMALL_HEADING_FONT;
					default:
						return SystemFonts.DefaultFont;
				}
			}
		}

		protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
		{
			var size = graphics.MeasureString(Text, TextFont, maxWidth).Ceiling();
			return new Size(System.Math.Min(maxWidth, size.Width + PADDING * 2), size.Height + PADDING * 2);
		}

		public override void Paint(Graphics graphics)
		{
			base.Paint(graphics);
			var rectangle = InnerRectangle;
			rectangle.Inflate(-PADDING, -PADDING);
			graphics.DrawString(Text, TextFont, Brushes.Black, rectangle);
		}
	}
}
