using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Pages
{
	/// <summary>
	/// Where a page variable comes from; AllPages is shown as "All rows".
	/// </summary>
	public enum PageVariableSource
	{
		Object,
		FormParameter,
		Selection,

		[Description("All rows")] AllPages,

		NewObject,
		DataSource,
		LocalVariable,
		ActionVariable
	}
}
