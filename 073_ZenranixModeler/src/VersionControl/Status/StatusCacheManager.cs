/*
 * Holds the status cache for the open project and creates it only when the project is under
 * version control. It drops the cache when the project closes. The refresh methods do nothing
 * until Initialize has built a cache; after a full or partial refresh they raise CacheChanged, so
 * listeners can update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.VersionControl.Status
{
	[Service]
	class StatusCacheManager : IStatusCacheManager
	{
		public event Action CacheChanged;

		private readonly IVersionControlManager versionControlManager;
		private readonly IBaseFileCacheManager baseFileCacheManager;
		private readonly IMprLoader mprLoader;
		private readonly IModelerVersionProvider modelerVersionProvider;

		public Option<RevStatusCache> Cache { get; private set; }

		public StatusCacheManager(
			IVersionControlManager versionControlManager, 
			IBaseFileCacheManager baseFileCacheManager, 
			IMprLoader mprLoader, 
			IProjectManager projectManager,
			IModelerVersionProvider modelerVersionProvider)
		{
			this.versionControlManager = versionControlManager;
			this.baseFileCacheManager = baseFileCacheManager;
			this.mprLoader = mprLoader;
			this.modelerVersionProvider = modelerVersionProvider;

			projectManager.ProjectClosed += ProjectManagerOnProjectClosed;
		}

		public void Initialize(IProject project, IProgressInfo info)
		{
			// Resets the cache first, so an unversioned project leaves no cache from a previous
			// project.
			Cache = null;
			if (IsProjectVersioned(project))
			{
				Cache = new RevStatusCache(baseFileCacheManager, mprLoader, versionControlManager, modelerVersionProvider, project);
				Cache.Value.DoRefresh(info);
			}
		}

		private void ProjectManagerOnProjectClosed(IProject project, bool isModelerClosing)
		{
			Cache = null;
		}

		public void RefreshAll(IProgressInfo info)
		{
			if (!Cache.HasValue)
				return;

			Cache.Value.DoRefresh(info);
			CacheChanged?.Invoke();
		}

		public void RefreshUnit<TUnit>(TUnit unit) where TUnit : IStorageUnit
		{
			RefreshUnits(unit.Singleton());
		}

		public void RefreshUnits<TUnit>(IEnumerable<TUnit> units) where TUnit : IStorageUnit
		{
			if (!Cache.HasValue)
				return;

			// Materializes the units once, because RevStatusCache enumerates them several times.
			Cache.Value.RefreshUnits(units.ToList());
			CacheChanged?.Invoke();
		}

		public void AddRefreshStep(IProcess process)
		{
			// Adds RefreshAll as a step of the given process, so the status is rebuilt with that
			// process's progress reporting.
			process.AddStep("Refresh status information...", false, RefreshAll);
		}

		private bool IsProjectVersioned(IProject project)
		{
			// A null project or an empty file path counts as unversioned, and version control is
			// not queried.
			return !string.IsNullOrEmpty(project?.FilePath) &&
			       versionControlManager.GetProjectVersioningInfo(project.FilePath).IsVersioned();
		}

		public bool CacheHasConflicts()
		{
			if (!Cache.HasValue)
				return false;

			return Cache.Value.HasConflicts();
		}
	}
}
