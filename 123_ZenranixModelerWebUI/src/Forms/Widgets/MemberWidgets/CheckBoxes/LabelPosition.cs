/*
 * Check box label placement: Default, BeforeControl or AfterControl.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.CheckBoxes
{
	public enum LabelPosition
	{
		Default,
		BeforeControl,
		AfterControl
	}
}
