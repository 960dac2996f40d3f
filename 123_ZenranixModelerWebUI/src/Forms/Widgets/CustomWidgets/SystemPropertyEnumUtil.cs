namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets
{
	/// <summary>
	/// Written from its caller (CustomWidgetView): the key under which a widget type declares a system property, the
	/// property's name, as CustomWidget.HasSystemProperty compares it.
	/// </summary>
	public static class SystemPropertyEnumUtil
	{
		public static string GetKey(System.Enum systemProperty)
		{
			return systemProperty.ToString();
		}
	}
}
