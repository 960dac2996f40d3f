using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.WebUI.Offline;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Navigation;
using Zenranix.Modeler.WebUI.Navigation;

namespace Zenranix.Modeler.WebUI.Export.OfflineSchemas
{
	[Service]
	internal class OfflineEntityConfigsExporter : IOfflineEntityConfigsExporter
	{
		private readonly IOfflineEntityCollector offlineEntityCollector;

		public OfflineEntityConfigsExporter(IOfflineEntityCollector offlineEntityCollector)
		{
			this.offlineEntityCollector = offlineEntityCollector;
		}

		public IEnumerable<OfflineEntityConfig> Export(NavigationProfileBase profile)
		{
			// Profiles that are not offline keep no data types on the device, so an empty set is
			// returned rather than null.
			if (!profile.GetIsOffline())
			{
				return new OfflineEntityConfig[]{};
			}
			return this.BuildSchemas(profile);
		}

		private IEnumerable<OfflineEntityConfig> BuildSchemas(NavigationProfileBase profile)
		{
			// A collected type with no stored config gets the mode of how it is reached: All when
			// queried, None when only used, NoneAndPreserveData when reached through its parent.
			// ToDictionary throws if the collector yields the same entity id twice.
			var offlineEntities = offlineEntityCollector.Collect(profile, OfflineEntitySyncMode.All, OfflineEntitySyncMode.None, OfflineEntitySyncMode.NoneAndPreserveData).ToDictionary(e => e.EntityId);
			var configurations = profile.OfflineEntityConfigs.ToDictionary(c => c.EntityId);
			// The union covers types that are collected, configured, or both. A configured type
			// that is no longer collected keeps its stored config unchanged.
			var result = offlineEntities.Keys.Union(configurations.Keys).Select(entityId =>
			{
				var entity = offlineEntities.GetOrDefault(entityId);
				var config = configurations.GetOrDefault(entityId);
				// Only a type without a stored config reaches this branch, and it always comes
				// from the collected set, so entity is non-null here.
				if (config == null)
				{
					config = new OfflineEntityConfig(null, entityId);
					config.SyncMode = entity.SyncMode;
				}
				return config;
			});

			// Materialised so the lambda runs once and callers get a fixed snapshot.
			return result.ToArray();
		}
	}
}
