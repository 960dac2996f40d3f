/*
 * Paging bar choice; the two Yes values differ only in showing a total count.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common
{
	public enum ShowPagingBarType
	{
		[Description("Yes (with total count)")] YesWithTotalCount,
		[Description("Yes (without total count)")] YesWithoutTotalCount,
		No
	}
}
