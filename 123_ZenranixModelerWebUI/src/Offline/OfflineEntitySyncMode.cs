/*
 * Offline sync modes: the four download modes in the same order, then Never and Online, so the
 * shared values have equal numbers.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Offline
{
	public enum OfflineEntitySyncMode
	{
		[Description("All Objects")] All,
		[Description("By XPath")] Constrained,
		[Description("Nothing (clear data)")] None,
		[Description("Nothing (preserve data)")] NoneAndPreserveData,
		[Description("Never")] Never,
		[Description("Online")] Online
	}
}
