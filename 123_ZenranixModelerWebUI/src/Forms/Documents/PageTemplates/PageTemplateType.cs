using System;

namespace Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates
{
	/// <summary>
	/// Specifies possible usages for a page
	/// </summary>
	[Flags]
	public enum PageTemplateType
	{
		/// <summary>
		/// Flag values are powers of two so a page can be usable for several kinds at once, for
		/// example Edit | Select is 6.
		/// </summary>
		Standard = 1,
		Edit = 2,
		Select = 4
	}
}
