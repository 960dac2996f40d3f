/*
 * Member widget read-only style; unlike the data view style it adds Inherit, which is the default.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets
{
	public enum ReadOnlyStyle
	{
		Inherit,
		Control,
		Text
	}
}
