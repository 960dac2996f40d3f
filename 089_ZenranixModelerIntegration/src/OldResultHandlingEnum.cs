/*
 * Four legacy result-handling choices. MapAndStore carries a display description, and every member
 * is marked UsedImplicitly.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using System.ComponentModel;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	public enum OldResultHandlingEnum
	{
		[UsedImplicitly]
		Map,
		[UsedImplicitly]
		Store,
		[Description("Map 'n Store™"), UsedImplicitly]
		MapAndStore,
		[UsedImplicitly]
		Ignore
	}
}
