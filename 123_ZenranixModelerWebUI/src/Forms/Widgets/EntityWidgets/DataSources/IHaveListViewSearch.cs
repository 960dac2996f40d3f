/*
 * Exposes the list view search settings of a widget that has them.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
	public interface IHaveListViewSearch
	{
		ListViewSearch Search { get; }
	}
}
