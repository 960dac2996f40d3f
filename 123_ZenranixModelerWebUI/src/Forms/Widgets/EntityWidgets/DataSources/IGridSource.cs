/*
 * Lets a grid data source report which control-bar button types it permits.
 */
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
	public interface IGridSource
	{
		IEnumerable<ItemType> GetAllowedButtonTypes();
	}
}
