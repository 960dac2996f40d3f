/*
 * Draws a drop-down in the page editor at the full available width and one text-box height, and
 * opens a DropDownForm for its properties.
 */
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Elements;
using System.Drawing;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.DropDowns
{
	internal class DropDownView : InputWidgetView<DropDown>
	{
		public DropDownView(IFormsContainerView container, DropDown widget)
			: base(container, widget)
		{
		}

		protected override Zenranix.Modeler.Common.IDocumentObjectForm GetPropertiesFormObject()
		{
			return new DropDownForm(this);
		}

		/// <summary>
		/// Sealed, so subclasses cannot change the size; the height matches a text box whatever
		/// maxWidth is.
		/// </summary>
		protected sealed override System.Drawing.Size CalculateControlSize(System.Drawing.Graphics graphics, int maxWidth)
		{
			return new System.Drawing.Size(maxWidth, FormsDraw.ComputeTextBoxHeight(graphics));
		}

		public override void Paint(Graphics graphics)
		{
			base.Paint(graphics);
			FormsDraw.DrawDropDown(graphics, ControlRectangle, Element.AttributePath, Element.EditableInherited);
		}
	}
}
