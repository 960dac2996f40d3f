/*
 * Units for image width and height; Auto is the default value.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers
{
	public enum ImageSizeUnit
	{
		Auto,
		Pixels,
		Percentage
	}
}
