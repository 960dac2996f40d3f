/*
 * Names five system properties: label, name, tab index, editability, visibility.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types
{
	public enum SystemPropertyEnum
	{
		Label,
		Name,
		TabIndex,
		Editability,
		Visibility,
	}
}
