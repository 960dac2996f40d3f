/*
 * Draws a text area in the form designer as a text box whose height follows the widget's row
 * count. A gray label in the bottom-right corner gives that count or says the box grows
 * automatically. Its properties dialog is TextAreaForm.
 */
using System;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextWidgets;
using Zenranix.Modeler.Utility;
using StyleSheet = Zenranix.Modeler.Theming.StyleSheet;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextAreas
{
	class TextAreaView : InputWidgetView<TextArea>
	{
		private static readonly Font boundAttributeFont = StyleSheet.BoundObjectFont;

		public TextAreaView(IFormsContainerView container, TextArea widget)
			: base(container, widget)
		{
		}

		protected override IDocumentObjectForm GetPropertiesFormObject()
		{
			return new TextAreaForm(this);
		}

		protected sealed override Size CalculateControlSize(Graphics graphics, int maxWidth)
		{
			// The preview is clamped to 3 to 5 rows: 0 (growing) shows 3, 4 shows 4, and 12 shows
			// 5.
			int lines = Math.Min(5, Math.Max(3, Element.NumberOfLines));
			int height = ((int)graphics.MeasureString("TextArea", boundAttributeFont).Height) * lines;
			// Height is one measured line of the bound-attribute font times the rows, plus padding
			// above and below.
			return new Size(maxWidth, height + StyleSheet.textAreaTextPadding * 2);
		}

		public override void Paint(Graphics graphics)
		{
			base.Paint(graphics);

			FormsDraw.DrawTextBox(graphics, ControlRectangle, Element.AttributePath, Element.EditableInherited);
			DrawNumberOfLinesText(graphics, ControlRectangle);
		}

		private void DrawNumberOfLinesText(Graphics graphics, Rectangle textBoxRect)
		{
			Size textSize = SizeUtil.Ceiling(graphics.MeasureString("TextArea", StyleSheet.smallFont));

			const int margin = 2;

			// A strip along the bottom of the box, tall enough for one line of small font plus the
			// margin on each side.
			Rectangle textRect = new Rectangle
			{
				X = textBoxRect.X,
				Y = textBoxRect.Bottom - margin * 2 - textSize.Height,
				Width = textBoxRect.Width,
				Height = textSize.Height + margin * 2
			};

			string numberOfLinesText = string.Format("({0})", Element.NumberOfLines == 0 ? "grows automatically" : Element.NumberOfLines + " lines");
			DrawUtil.DrawTextRight(graphics, numberOfLinesText, StyleSheet.smallFont, Brushes.Gray, textRect, margin);
		}

	}
}
