/*
 * Draws a text box in the form designer at the full available width and the height of a single
 * line, and opens TextBoxForm for its properties.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextWidgets;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextBoxes
{
	class TextBoxView : InputWidgetView<TextBox>
	{
		public TextBoxView(IFormsContainerView container, TextBox element)
			: base(container, element)
		{
		}

		protected sealed override Size CalculateControlSize(Graphics graphics, int maxWidth)
		{
			// The height comes from FormsDraw alone, so every text box gets the same line height
			// whatever its bound attribute.
			return new Size(maxWidth, FormsDraw.ComputeTextBoxHeight(graphics));
		}

		public override void Paint(Graphics graphics)
		{
			base.Paint(graphics);
			FormsDraw.DrawTextBox(graphics, ControlRectangle, Element.AttributePath, Element.EditableInherited);
		}

		protected override IDocumentObjectForm GetPropertiesFormObject()
		{
			return new TextBoxForm(this);
		}

	}
}
