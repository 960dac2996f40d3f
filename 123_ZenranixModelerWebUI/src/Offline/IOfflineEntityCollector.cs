/*
 * Collects the offline entities for a navigation profile, taking separate sync modes for query,
 * used and derived entities.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Navigation;
using Zenranix.Modeler.WebUI.Navigation;

namespace Zenranix.Modeler.WebUI.Offline
{
	public interface IOfflineEntityCollector
	{
		IEnumerable<OfflineEntity> Collect(NavigationProfileBase profile, OfflineEntitySyncMode querySyncMode, OfflineEntitySyncMode usedEntitySyncMode,
			OfflineEntitySyncMode derivedEntitySyncMode);
	}
}
