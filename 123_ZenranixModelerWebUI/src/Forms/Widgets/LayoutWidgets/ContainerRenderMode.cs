/*
 * HTML element choices for a container; Div is the default value.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets
{
	public enum ContainerRenderMode
	{
		Div,
		Section,
		Article,
		Header,
		Footer,
		Main,
		Nav,
		Aside,
		Hgroup,
		Address
	}
}
