/*
 * Native text styles: plain Text or heading levels one through six.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.Texts
{
	public enum NativeTextStyle
	{
		Text,
		Heading1,
		Heading2,
		Heading3,
		Heading4,
		Heading5,
		Heading6
	}
}
