/*
 * Select-all button scope; SelectPage comes first, so it is the default value.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.SelectAllButtons
{
	public enum SelectionType
	{
		SelectPage,
		SelectAll
	}
}
