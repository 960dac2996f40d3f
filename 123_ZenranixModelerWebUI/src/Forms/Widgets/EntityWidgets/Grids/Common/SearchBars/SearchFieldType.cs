/*
 * Search field modes: Normal, Hidden, or ReadOnly, labeled "Read-only".
 */
using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars
{
	public enum SearchFieldType
	{
		Normal,
		Hidden,

		[Description("Read-only")] ReadOnly
	}
}
