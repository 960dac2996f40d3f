/*
 * Model enum with two scroll options, PerRegion and FullWidget.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers
{
	[ModelEnum(Namespaces.Forms, "ScrollBehavior")]
	public enum ScrollBehavior
	{
		PerRegion,
		FullWidget
	}
}
