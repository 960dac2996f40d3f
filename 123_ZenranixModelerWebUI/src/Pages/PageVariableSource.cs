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
		ActionVariable,

		// the sources the stored page variables and their checks name
		Widget,
		Source,
		Page,
		Snippet,
		Parameter,
		PrimitiveParameter,
		MultiSelection,
		ContextSelection,
		RowIndex,
		ColumnIndex,
		Action,
		ActionDefault,
		CreateObjectAction,
		GetMany,
		Import
	}
}
