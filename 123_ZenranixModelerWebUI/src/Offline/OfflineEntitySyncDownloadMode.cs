/*
 * Offline download modes; both Nothing values download nothing, one clearing and one preserving
 * existing data.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Offline
{
	public enum OfflineEntitySyncDownloadMode
	{
		[Description("All Objects")] All,
		[Description("By XPath")] Constrained,
		[Description("Nothing (clear data)")] None,
		[Description("Nothing (preserve data)")] NoneAndPreserveData
	}
}
