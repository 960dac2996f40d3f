/*
 * Return types for custom widgets, from Void through Object and Decimal.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types
{
	public enum WidgetReturnTypeEnum
	{
		Void,
		Boolean,
		Integer,
		Float,
		DateTime,
		String,
		Object,
		Decimal,
	}
}
