/*
 * Search bar visibility options; the Description texts are the labels, so None reads as "Never"
 * and AlwaysOpen as "Always".
 */
using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids
{
	public enum SearchBarTypeEnum
	{
		[Description("Never")] None,
		[Description("With button (initially open)")] FoldableOpen,
		[Description("With button (initially closed)")] FoldableClosed,
		[Description("Always")] AlwaysOpen
	}
}
