/*
 * On each project file-system synchronization, refreshes the version-control status cache and
 * reports success.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl;

[Service]
public class VersionControlFileSystemPlugin : FileSystemPluginBase
{
    readonly IStatusCacheManager statusCacheManager;

    public VersionControlFileSystemPlugin(IStatusCacheManager statusCacheManager)
    {
        this.statusCacheManager = statusCacheManager;
    }

    public override bool Synchronize(IProject project, SynchronizeMode mode)
    {
        // The project and the mode are not used; the refresh always gets null info.
        statusCacheManager.RefreshFileSystem(info: null);
        return true;
    }
}
