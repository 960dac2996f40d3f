namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types
{
	/// <summary>
	/// Whether the attribute is a path or not
	/// </summary>
	public enum IsPath
	{
		/// <summary>
		/// The attribute is not a path
		/// </summary>
		No,
		/// <summary>
		/// It's optional whether the attribute is a path or not
		/// </summary>
		Optional,
		/// <summary>
		/// The attribute is a path
		/// </summary>
		Yes,
	}
}
