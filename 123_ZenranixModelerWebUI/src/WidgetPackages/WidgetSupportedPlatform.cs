namespace Zenranix.Modeler.WebUI.WidgetPackages
{
	/// <summary>
	/// Tells which platform a widget package runs on, where All means both web and native.
	/// </summary>
	public enum WidgetSupportedPlatform
	{
		/// <summary>
		/// Used when the widget supports both platforms
		/// </summary>
		All,
		/// <summary>
		/// Used when the widget supports the web platform only
		/// </summary>
		Web,
		/// <summary>
		/// Used when the widget supports the native platform only
		/// </summary>
		Native,
	}
}
