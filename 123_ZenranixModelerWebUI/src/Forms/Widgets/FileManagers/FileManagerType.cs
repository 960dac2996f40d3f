namespace Zenranix.Modeler.WebUI.Forms.Widgets.FileManagers
{
	/// <summary>
	/// Whether a file manager allows upload, download or both.
	/// </summary>
	public enum FileManagerType
	{
		Upload,
		Download,
		Both
	}
}
