/*
 * Drop-down properties form that adds nothing to the base input widget form.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.DropDowns
{
	internal class DropDownForm : InputWidgetForm<DropDown>
	{
		public DropDownForm(DropDownView obj)
			: base(obj)
		{
		}
	}
}
