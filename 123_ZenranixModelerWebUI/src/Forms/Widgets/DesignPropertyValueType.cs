/*
 * Value kinds for design properties: a drop-down choice or a toggle.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
	public enum DesignPropertyValueType
	{
		DropDown,
		Toggle
	}
}
