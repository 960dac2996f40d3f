using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
	/// <summary>
	/// The part of the theme's settings.json that ThemeSettingsParser reads: which page templates
	/// the theme brings. Absent, it is null.
	/// </summary>
	[UsedImplicitly]
	internal class SettingsJson
	{
		public PageTemplatesType? PageTemplates { get; set; }
	}
}
