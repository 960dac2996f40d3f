/*
 * Model enum for a size mode: Auto, Pixels or Percentage. The region-size conversion throws for
 * Auto.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers
{
	[ModelEnum(Namespaces.Forms, "SizeMode")]
	public enum SizeMode
	{
		Auto,
		Pixels,
		Percentage
	}
}
