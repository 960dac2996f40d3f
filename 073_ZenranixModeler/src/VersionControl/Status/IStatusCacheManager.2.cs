/*
 * Manages the revision status cache: Initialize sets it up for a project, the Refresh methods
 * update every unit or the given units, and CacheChanged notifies listeners.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Status
{
  public interface IStatusCacheManager
  {
    event Action CacheChanged;

    /// <summary>
    /// An Option, so the cache may be absent.
    /// </summary>
    Option<RevStatusCache> Cache { get; }

    void Initialize(IProject project, IProgressInfo info);
    /// <summary>
    /// info may be null, per CanBeNull.
    /// </summary>
    void RefreshAll([CanBeNull] IProgressInfo info);
    void RefreshUnit<TUnit>(TUnit unit) where TUnit : IStorageUnit;
    void RefreshUnits<TUnit>(IEnumerable<TUnit> units) where TUnit : IStorageUnit;
    void AddRefreshStep(IProcess process);

    bool CacheHasConflicts();
  }
}
