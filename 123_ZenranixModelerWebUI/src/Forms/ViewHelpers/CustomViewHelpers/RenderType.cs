/*
 * Names four render kinds: layout, text, image and container.
 */
namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers.CustomViewHelpers
{
	public enum RenderType
	{
		Layout,
		Text,
		Image,
		Container,
	}
}
