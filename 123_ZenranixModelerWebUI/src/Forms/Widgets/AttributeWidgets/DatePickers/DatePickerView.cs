/*
 * Draws a date picker in the page editor as a text box with a square button on its right, as wide
 * as allowed and one text-box height tall. It opens a DatePickerForm for its properties.
 */
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Elements;
using System.Drawing;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.DatePickers
{
	public class DatePickerView : InputWidgetView<DatePicker>
	{
		private static readonly Image imgDate = Properties.Resources.MxDatePicker;

		public DatePickerView(IFormsContainerView container, DatePicker widget) 
			: base(container, widget)
		{
		}

		protected override Zenranix.Modeler.Common.IDocumentObjectForm GetPropertiesFormObject()
		{
			return new DatePickerForm(this);
		}

		/// <summary>
		/// Sealed, so subclasses keep this size: the full maxWidth and a standard text-box height.
		/// </summary>
		protected sealed override System.Drawing.Size CalculateControlSize(System.Drawing.Graphics graphics, int maxWidth)
		{
			return new System.Drawing.Size(maxWidth, FormsDraw.ComputeTextBoxHeight(graphics));
		}

		public override void Paint(Graphics graphics)
		{
			base.Paint(graphics);
			DrawDatePicker(graphics, ControlRectangle, Element.AttributePath, Element.EditableInherited);
		}

		private static void DrawDatePicker(Graphics graphics, Rectangle drawRect, Zenranix.Modeler.DomainModels.Paths.AttributePath boundAttribute, EditableEnum editable)
		{
			var left = drawRect.X;
			var top = drawRect.Y;
			var width = drawRect.Width;
			var height = FormsDraw.ComputeTextBoxHeight(graphics);

			// For a width of 200 and a height of 22, the text box is 175 wide, the button starts
			// at left + 178 and is 22 by 22, and a 3-pixel gap is left between them.
			var textBoxRect = new Rectangle(left, top, width - height - 3, height);
			FormsDraw.DrawTextBox(graphics, textBoxRect, boundAttribute, editable);
			var buttonRect = new Rectangle(left + width - height, top, height, height);
			var config = new ButtonConfig {Editable = editable, LeftImage = imgDate};
			FormsDraw.DrawButton(graphics, buttonRect, config);
		}
	}
}
