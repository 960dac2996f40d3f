/*
 * Single or double click choice, with display labels from the Description attributes.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids
{
	public enum ClickTypeType
	{
		[Description("Single click")] Single,
		[Description("Double click")] Double
	}
}
