/*
 * Native check box rendering: a plain CheckBox or a Switch.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.CheckBoxes
{
	public enum NativeRenderMode
	{
		CheckBox,
		Switch
	}
}
