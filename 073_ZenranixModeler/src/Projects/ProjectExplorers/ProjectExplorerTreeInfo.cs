/*
 * A snapshot of what one tree build needs: the project, the tree type, a Sprintr flag, and
 * version-control status items grouped by unit ID and by file path. IsVersioned is true only when
 * the status cache holds a value; otherwise StatusItems starts empty.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Projects.ProjectExplorers;

using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.Utility;
using Wintellect.PowerCollections;

public class ProjectExplorerTreeInfo
{
    public ProjectExplorerTreeInfo([NotNull] IStatusCacheManager statusCacheManager, IProject project, ProjectTreeType type, bool isSprintrProject)
    {
        if (statusCacheManager == null) throw new ArgumentNullException(nameof(statusCacheManager));
        Project = project;
        Type = type;
        IsSprintrProject = isSprintrProject;

        // Whether the cache holds a value, not how many items it has, decides IsVersioned. A
        // versioned project with zero status items still counts as versioned.
        if (statusCacheManager.Cache.TryGetValue(out var cache))
        {
            StatusItems = cache.Items.ToMultiDictionary(i => i.UnitID);
            IsVersioned = true;
        }
        else
        {
            StatusItems = new MultiDictionary<Guid, ProjectStatusItem>(true);
            IsVersioned = false;
        }

        // File status items come from their own file-system cache, independent of the unit cache.
        // They can therefore be present even when IsVersioned is false, and are an empty
        // dictionary when that cache has no value.
        this.FileStatusItems = statusCacheManager.FileSystemCache
            .Select(c => c.Items.ToMultiDictionary(f => f.FilePath))
            .ValueOrElse(() => new MultiDictionary<string, FileStatusItem>(true));
    }

    public IProject Project { get; }

    public bool IsSprintrProject { get; }

    public bool IsVersioned { get; }

    public MultiDictionary<Guid, ProjectStatusItem> StatusItems { get; }

    public MultiDictionary<string, FileStatusItem> FileStatusItems { get; }
    
    public bool ForProjectExplorer => this.Type == ProjectTreeType.ProjectExplorer;

    public bool ForNewDocumentDialog => this.Type == ProjectTreeType.NewDocumentDialog;

    private ProjectTreeType Type { get; }
}
