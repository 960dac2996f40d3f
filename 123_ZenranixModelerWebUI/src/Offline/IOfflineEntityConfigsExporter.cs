/*
 * Exports the offline entity configurations of one navigation profile.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Navigation;
using Zenranix.Modeler.WebUI.Navigation;

namespace Zenranix.Modeler.WebUI.Offline
{
	public interface IOfflineEntityConfigsExporter
	{
		IEnumerable<OfflineEntityConfig> Export(NavigationProfileBase profile);
	}
}
