/*
 * Gathers the version control feature commands behind read-only properties, one per action, so
 * that callers fetch every command from one provider. The actions cover committing, updating,
 * pushing and history, merging and reverting, branch lines, server transfer, upkeep of repository
 * storage, and clone or fetch handling.
 */
using Zenranix.Modeler.Core.Commands;

namespace Zenranix.Modeler.Core.View.VersionControl
{
	public interface IVersionControlCommandProvider
	{
		IFeatureCommand DumpCommand { get; }

		IFeatureCommand CommitCommand { get; }

		IFeatureCommand UpdateCommand { get; }

		IFeatureCommand HistoryCommand { get; }

		IFeatureCommand PushCommand { get; }

		IFeatureCommand ShowChangesOnDiskCommand { get; }

		IFeatureCommand DownloadFromServerCommand { get; }

		IFeatureCommand UploadToServerCommand { get; }

		IFeatureCommand ManageBranchLinesCommand { get; }

		IFeatureCommand MergeChangesCommand { get; }

		IFeatureCommand RevertCommitCommand { get; }

		IFeatureCommand RevertAllChangesCommand { get; }

		IFeatureCommand OptimizeRepositoryStorageCommand { get; }

		IFeatureCommand AddSnapshotOfDataCommand { get; }

		IFeatureCommand VacuumCommand { get; }

		IFeatureCommand ConvertToFullCloneCommand { get; }

		IFeatureCommand ReFetchCommand { get; }
	}
}
