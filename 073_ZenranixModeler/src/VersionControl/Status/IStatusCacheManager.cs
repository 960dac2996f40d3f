using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl.Status
{
    public interface IStatusCacheManager
    {
        /// <summary>
        /// Both caches are Options and are None while absent. Each cache has its own change event.
        /// </summary>
        event Action CacheChanged;
        event Action FileSystemCacheChanged;
        
        /// <summary>
        /// For consumers to get the latest cache
        /// </summary>
        Option<RevStatusCache> Cache { get; }
        
        /// <summary>
        /// For consumers to get the latest cache
        /// </summary>
        Option<FileSystemStatusCache> FileSystemCache { get; }

        void Reset();
        void Initialize(IProject project, IProgressInfo info);

        /// <summary>
        /// info is marked CanBeNull, so callers may refresh without progress display.
        /// </summary>
        void RefreshFileSystem([CanBeNull] IProgressInfo info);

        /// <summary>
        /// Refreshes the revision status cache; does nothing when the project is not versioned.
        /// </summary>
        void RefreshAll([CanBeNull] IProgressInfo info);

        /// <summary>
        /// Adds the step that refreshes the status information to the process.
        /// </summary>
        void AddRefreshStep(IProcess process);

        /// <summary>
        /// Recomputes the status of one unit; does nothing before the cache has been built.
        /// </summary>
        void RefreshUnit<TUnit>(TUnit unit) where TUnit : Zenranix.Modeler.Storage.IStorageUnit;

        bool CacheHasConflicts();
    }    
}
