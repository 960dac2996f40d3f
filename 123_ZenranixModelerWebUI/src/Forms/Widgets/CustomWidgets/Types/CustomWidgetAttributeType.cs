/*
 * Names twelve data types for custom widget attributes, from AutoNumber to Decimal.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types
{
	public enum CustomWidgetAttributeType
	{
		AutoNumber,
		Binary,
		Boolean,
		Currency,
		DateTime,
		Enum,
		Float,
		HashString,
		Integer,
		Long,
		String,
		Decimal,
	}
}
