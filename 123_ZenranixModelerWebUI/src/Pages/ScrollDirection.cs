/*
 * Scroll direction, Vertical being the default value.
 */
namespace Zenranix.Modeler.WebUI.Pages
{
	public enum ScrollDirection
	{
		Vertical,
		Horizontal
	}
}
