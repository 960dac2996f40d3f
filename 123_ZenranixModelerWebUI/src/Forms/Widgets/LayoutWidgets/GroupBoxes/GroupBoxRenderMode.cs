/*
 * Group box render element: Div, or a heading level from H1 through H6.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GroupBoxes
{
	public enum GroupBoxRenderMode
	{
		Div,
		H1,
		H2,
		H3,
		H4,
		H5,
		H6
	}
}
