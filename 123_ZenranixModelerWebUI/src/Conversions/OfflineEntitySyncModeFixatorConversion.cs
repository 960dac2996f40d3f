/*
 * Gives each offline profile an explicit config for every entity that the injected collector
 * reports with sync mode All, None or NoneAndPreserveData. Existing configs are kept. Entities
 * without a config get a new one carrying the collected sync mode, and the combined list is stored
 * sorted by entity full name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Navigation;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.Offline;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.Projects;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Conversions;

public class OfflineEntitySyncModeFixatorConversion : OneTimeConversionBase
{
	private IOfflineEntityCollector _collector;

	public OfflineEntitySyncModeFixatorConversion(IOfflineEntityCollector offlineEntityCollector)
	{
		_collector = offlineEntityCollector;
	}

	public override string Name => "OfflineEntitySyncModeFixator";

	public override void Convert(IProject project)
	{
		project.GetNavigation().OfflineProfiles.ForEach(profile =>
		{
			var allEntities = _collector.Collect(profile, OfflineEntitySyncMode.All, OfflineEntitySyncMode.None, OfflineEntitySyncMode.NoneAndPreserveData);
			var currentConfigs = profile.OfflineEntityConfigs;
			// Entities that already have a config; their collected modes are ignored, so existing
			// settings win.
			var entitiesOfCustomEntityConfigs = currentConfigs.Select(cec => cec.EntityId).ToSet();

			var additionalConfigs = allEntities.Where(oe => !entitiesOfCustomEntityConfigs.Contains(oe.EntityId))
				.Select(oe => new OfflineEntityConfig(profile, oe.EntityId, oe.SyncMode));

			// ToList is required because currentConfigs is the same collection cleared below, so a
			// lazy Concat would read it after it is emptied.
			var updatedConfigs = currentConfigs.Concat(additionalConfigs).OrderBy(cec => cec.EntityId.FullName).ToList();

			profile.OfflineEntityConfigs.Clear();
			profile.OfflineEntityConfigs.AddRange(updatedConfigs);

			FixIDs(profile);
		});
	}
}
