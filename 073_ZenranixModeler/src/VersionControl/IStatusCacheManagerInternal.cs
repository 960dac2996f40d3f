/*
 * Internal view of the status cache manager that exposes adding its refresh step to a process and
 * asking whether the cached status contains conflicts.
 */
using Ionic.Zip;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Files;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl;

public interface IStatusCacheManagerInternal : IStatusCacheManager
{
    void AddRefreshStep(IProcess process);
    bool CacheHasConflicts();
}
