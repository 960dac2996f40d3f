/*
 * Owns the open project's two version-control status caches: a revision status cache and a
 * file-system status cache. Initialize drops both, then builds and fills them only when the
 * project has a file path and versioning the version control manager supports. Closing the project
 * resets them. A project-file change refreshes either the changed units or the whole revision
 * cache. Each refresh method returns without work while its cache is absent, and raises its
 * matching change event only after refreshing.
 */
using System;
using System.Linq;

using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Versioning;
using IModelerVersionProvider = Zenranix.Modeler.Utility.Versioning.IModelerVersionProvider; // the form RevStatusCache takes

namespace Zenranix.Modeler.VersionControl.Status;

[Service]
internal class StatusCacheManager : IStatusCacheManagerInternal, IStatusCacheManager
{
    public event Action CacheChanged;
    public event Action FileSystemCacheChanged;

    public Option<RevStatusCache> Cache { get; private set; }

    public Option<FileSystemStatusCache> FileSystemCache { get; private set; }

    private readonly IVersionControlManager versionControlManager;
    private readonly IBaseFileCacheManager baseFileCacheManager;
    private readonly IMprRepository mprRepository;
    private readonly IModelerVersionProvider modelerVersionProvider;
    private readonly IMetadataRetriever metadataRetriever;

    public StatusCacheManager(IVersionControlManager versionControlManager,
        IBaseFileCacheManager baseFileCacheManager,
        IMprRepository mprRepository,
        IProjectManager projectManager,
        IModelerVersionProvider modelerVersionProvider,
        IMetadataRetriever metadataRetriever)
    {
        this.versionControlManager = versionControlManager;
        this.baseFileCacheManager = baseFileCacheManager;
        this.mprRepository = mprRepository;
        this.modelerVersionProvider = modelerVersionProvider;
        this.metadataRetriever = metadataRetriever;
        // Subscribed once in the constructor, so caches from a closed project are dropped even if
        // Initialize is never called again.
        projectManager.ProjectClosed += (_, _) => Reset();
        projectManager.ProjectFileChanged += ProjectManagerOnProjectFileChanged;
    }

    public void Initialize(IProject project, IProgressInfo info)
    {
        // Resetting first means an unversioned project does not keep the previous project's
        // caches.
        Reset();

        if (!IsProjectVersioned(project))
        {
            return;
        }

        Cache = new RevStatusCache(baseFileCacheManager, mprRepository, versionControlManager, modelerVersionProvider, project, metadataRetriever);
        // The revision cache is filled before the file-system cache is created, and both refreshes
        // report to the same progress info.
        Cache.Value.DoRefresh(info);

        FileSystemCache = new FileSystemStatusCache(project, versionControlManager);

        FileSystemCache.Value.Refresh(info);
    }

    public void Reset()
    {
        // Runs at the start of Initialize and whenever a project closes.
        Cache = (RevStatusCache)null;
        FileSystemCache = (FileSystemStatusCache)null;
    }

    private void ProjectManagerOnProjectFileChanged(object sender, ProjectFileChangedEventArgs e)
    {
        // Ignored while no revision cache exists; this path never refreshes the file-system cache.
        if (!Cache.HasValue)
        {
            return;
        }

        // A change that names specific units refreshes only those units; an empty unit list falls
        // back to a full refresh. Progress info may be absent, so its default is passed.
        if (e.ChangedUnits.Any())
        {
            RefreshUnits(e.ChangedUnits, e.ProgressInfo.ValueOrDefault());
        }
        else
        {
            RefreshAll(e.ProgressInfo.ValueOrDefault());
        }
    }

    public void RefreshAll(IProgressInfo info)
    {
        if (!Cache.HasValue)
        {
            return;
        }

        Cache.Value.DoRefresh(info);
        CacheChanged?.Invoke();
    }

    internal void RefreshUnits<TUnit>(System.Collections.Generic.IEnumerable<TUnit> units, IProgressInfo info) where TUnit : IStorageUnit
    {
        if (!Cache.HasValue)
        {
            return;
        }

        // The sequence is copied to a list before being handed over, so a lazy sequence is
        // enumerated only once here.
        Cache.Value.RefreshUnits(units.ToList(), info);
        CacheChanged?.Invoke();
    }

    public void RefreshUnit<TUnit>(TUnit unit) where TUnit : IStorageUnit
    {
        // Wraps the single unit in a one-item sequence and passes no progress info.
        RefreshUnits(unit.Singleton(), null);
    }
        
    public void RefreshFileSystem(IProgressInfo info)
    {
        if (!FileSystemCache.HasValue)
        {
            return;
        }

        FileSystemCache.Value.Refresh(info);
        FileSystemCacheChanged?.Invoke();
    }

    public void AddRefreshStep(IProcess process)
    {
        // Adds two steps in order, revision status first and then file-system status. Each calls
        // the matching refresh method with the step's progress info.
        process.AddStep((LocalizableString)"Refresh status information...", false, RefreshAll);
        process.AddStep((LocalizableString)"Refresh file system status information...", false, RefreshFileSystem);
    }

    private bool IsProjectVersioned(IProject project)
    {
        // A null project or an empty file path counts as unversioned, and the version control
        // manager is consulted only after that guard passes.
        return !string.IsNullOrEmpty(project?.FilePath) && versionControlManager.GetProjectVersioningInfo(project.FilePath).IsVersionedAndSupported(versionControlManager);
    }

    public bool CacheHasConflicts()
    {
        // False when there is no cache; otherwise the cache's own HasConflicts decides.
        return Cache.Exists(c => c.HasConflicts());
    }
}
