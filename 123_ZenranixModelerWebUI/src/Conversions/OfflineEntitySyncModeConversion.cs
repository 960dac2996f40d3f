/*
 * Sets each offline entity config's SyncMode from its legacy download mode, mapping each download
 * mode value to the sync mode of the same name.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Offline;

namespace Zenranix.Modeler.WebUI.Conversions;

public class OfflineEntitySyncModeConversion : OneTimeConversionBase
{
	public override string Name => "OfflineEntitySyncModeConversion";

	public override void Convert(IProject project)
	{
		// ToList materializes the configs so that List.ForEach can run over them.
		project.GetAllStorageObjects<OfflineEntityConfig>().ToList().ForEach(config =>
		{
			config.SyncMode = config.OldDownloadMode switch
			{
				OfflineEntitySyncDownloadMode.All => OfflineEntitySyncMode.All,
				OfflineEntitySyncDownloadMode.Constrained => OfflineEntitySyncMode.Constrained,
				OfflineEntitySyncDownloadMode.None => OfflineEntitySyncMode.None,
				OfflineEntitySyncDownloadMode.NoneAndPreserveData => OfflineEntitySyncMode.NoneAndPreserveData,
			};
		});
	}
}
